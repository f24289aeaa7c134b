/*
 * Adapts an enumerator of string-to-JsonData pairs to the non-generic IDictionaryEnumerator
 * interface. Every member forwards to the wrapped enumerator, so the key, value and entry follow
 * its current position.
 */
using System.Collections;
using System.Collections.Generic;


namespace LitJson
{
    internal class OrderedDictionaryEnumerator : IDictionaryEnumerator
    {
        IEnumerator<KeyValuePair<string, JsonData>> list_enumerator;


        /// <summary>
        /// Returns a boxed DictionaryEntry, not a KeyValuePair, so non-generic dictionary callers
        /// get the entry type they expect.
        /// </summary>
        public object Current {
            get { return Entry; }
        }

        /// <summary>
        /// A new DictionaryEntry is built from the current pair on each read.
        /// </summary>
        public DictionaryEntry Entry {
            get {
                KeyValuePair<string, JsonData> curr = list_enumerator.Current;
                return new DictionaryEntry (curr.Key, curr.Value);
            }
        }

        public object Key {
            get { return list_enumerator.Current.Key; }
        }

        public object Value {
            get { return list_enumerator.Current.Value; }
        }


        public OrderedDictionaryEnumerator (
            IEnumerator<KeyValuePair<string, JsonData>> enumerator)
        {
            list_enumerator = enumerator;
        }


        public bool MoveNext ()
        {
            return list_enumerator.MoveNext ();
        }

        public void Reset ()
        {
            list_enumerator.Reset ();
        }
    }
}
