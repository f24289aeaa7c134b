using UnityEngine;
namespace InAppPurchase
{
	/// <summary>
	/// Every call hands work to a Java connector through the current Android activity and returns
	/// at once. Results arrive later at the GameObject named by the callback argument.
	/// </summary>
	public class InAppPurchaseBinding
	{
		/// <summary>
		/// UnityPlayerの名称
		/// </summary>
		private const string ANDROID_UNITY_PLAYER_NAME = "com.unity3d.player.UnityPlayer";
		/// <summary>
		/// ActivityのObject名
		/// </summary>
		private const string ANDROID_ACTIVITY_NAME = "currentActivity";
		
		/// <summary>
		/// InAppBilling接続用のクラス
		/// </summary>
		private const string ANDROID_PLUGIN_JAVA_NAME = "jp.co.norlera.games.remonster.InAppBillingConnector";
		
		/// <summary>
		/// InAppBillingへの呼び出し関数名
		/// 関数実行時はバックグラウンドスレッドで処理されてしまうので、
		/// UIスレッドに変更するために使用
		/// </summary>
		private const string ANDROID_PLUGIN_CALL_PROCESS = "runOnUiThread";
		
		/// <summary>
		/// Android用のライセンスキー
		/// </summary>
		
		private const string ANDROID_PUBLIC_KEY  = "YOUR_GOOGLE_PLAY_LICENSE_PUBLIC_KEY";

		// ここから呼び出し
		/// <summary>
		/// デフォルトでの送信先のオブジェクト名
		/// 指定がなかったら使う
		/// </summary>
		public const string DefaultSendMsgObject = "InAppPurchase";
		
		/// <summary>
		/// 接続開始
		/// </summary>
		public static void Connect_Setup()
		{
			Connect_Setup(DefaultSendMsgObject);
		}
		
		/// <summary>
		/// 接続開始
		/// </summary>
		public static void Connect_Setup(string _callbackObjName)
		{
			// 呼び出し用のクラスとデータを生成
			AndroidJavaClass jc = new AndroidJavaClass(ANDROID_UNITY_PLAYER_NAME);
			// The activity is read here and captured by the runnable, so the Java side gets this
			// same activity as its context.
			AndroidJavaObject context = jc.GetStatic<AndroidJavaObject>(ANDROID_ACTIVITY_NAME);
			
			// スレッドを切り替えて呼び出し
			context.Call(ANDROID_PLUGIN_CALL_PROCESS,
				new AndroidJavaRunnable( () => {
						// The connector class is created inside the runnable so the Java call runs
						// on the UI thread queued by runOnUiThread.
						AndroidJavaClass _jc		= new AndroidJavaClass(ANDROID_PLUGIN_JAVA_NAME);
						// Argument order and types must match the Java static method. CallStatic
						// resolves by name and signature, so a mismatch only fails at run time.
						_jc.CallStatic("SetupInAppBillingService", context, _callbackObjName, ANDROID_PUBLIC_KEY);
					}
				));
		}
		
		/// <summary>
		/// 情報の要求
		/// </summary>
		/// <param name="_productId">プロダクトID</param>
		/// <param name="_payload">guidなど</param>
		public static void Connect_RequestProductData(string _productId, string _payload)
		{
			// Passing three strings picks the other overload, which reads the first string as the
			// callback object name.
			Connect_RequestProductData(DefaultSendMsgObject, _productId, _payload);
		}
		
		/// <summary>
		/// 情報の要求
		/// </summary>
		/// <param name="_productId">プロダクトID</param>
		/// <param name="_payload">guidなど</param>
		/// <param name="_callbackObjName">コールバック先のオブジェクト名</param>
		public static void Connect_RequestProductData(string _callbackObjName, string _productId, string _payload)
		{
			// 呼び出し用のクラスとデータを生成
			AndroidJavaClass jc = new AndroidJavaClass(ANDROID_UNITY_PLAYER_NAME);
			AndroidJavaObject context = jc.GetStatic<AndroidJavaObject>(ANDROID_ACTIVITY_NAME);
			
			// スレッドを切り替えて呼び出し
			context.Call(ANDROID_PLUGIN_CALL_PROCESS,
				new AndroidJavaRunnable( () => {
						AndroidJavaClass _jc		= new AndroidJavaClass(ANDROID_PLUGIN_JAVA_NAME);
						// The product id and payload follow the callback name, in the same order
						// as this overload's parameters.
						_jc.CallStatic("RequestProductData", context, _callbackObjName, _productId, _payload);
					}
				));
		}
		
		/// <summary>
		/// 情報の要求 サブスクリプション
		/// </summary>
		/// <param name="_productId">プロダクトID</param>
		/// <param name="_payload">guidなど</param>
		public static void Connect_RequestProductSubsData(string _productId, string _payload)
		{
			Connect_RequestProductSubsData(DefaultSendMsgObject, _productId, _payload);
		}
		
		/// <summary>
		/// 情報の要求 サブスクリプション
		/// </summary>
		/// <param name="_productId">プロダクトID</param>
		/// <param name="_payload">guidなど</param>
		/// <param name="_callbackObjName">コールバック先のオブジェクト名</param>
		public static void Connect_RequestProductSubsData(string _callbackObjName, string _productId, string _payload)
		{
			// 呼び出し用のクラスとデータを生成
			AndroidJavaClass jc = new AndroidJavaClass(ANDROID_UNITY_PLAYER_NAME);
			AndroidJavaObject context = jc.GetStatic<AndroidJavaObject>(ANDROID_ACTIVITY_NAME);
			
			// スレッドを切り替えて呼び出し
			context.Call(ANDROID_PLUGIN_CALL_PROCESS,
				new AndroidJavaRunnable( () => {
						AndroidJavaClass _jc		= new AndroidJavaClass(ANDROID_PLUGIN_JAVA_NAME);
						// This is the same sequence as the product request, but it calls the Java
						// subscription method.
						_jc.CallStatic("RequestProductSubsData", context, _callbackObjName, _productId, _payload);
					}
				));
		}
		
		/// <summary>
		/// すでに購入したものを含んだ情報を取得
		/// </summary>
		public static void Connect_RequestGetInventory()
		{
			Connect_RequestGetInventory(DefaultSendMsgObject);
		}
		
		/// <summary>
		/// すでに購入したものを含んだ情報を取得
		/// </summary>
		public static void Connect_RequestGetInventory(string _callbackObjName)
		{
			// 呼び出し用のクラスとデータを生成
			AndroidJavaClass jc = new AndroidJavaClass(ANDROID_UNITY_PLAYER_NAME);
			AndroidJavaObject context = jc.GetStatic<AndroidJavaObject>(ANDROID_ACTIVITY_NAME);
			
			// スレッドを切り替えて呼び出し
			context.Call(ANDROID_PLUGIN_CALL_PROCESS,
				new AndroidJavaRunnable( () => {
						AndroidJavaClass _jc		= new AndroidJavaClass(ANDROID_PLUGIN_JAVA_NAME);
						// Only the context and callback name go across. Owned items, including
						// earlier purchases, come back in the reply.
						_jc.CallStatic("RequestGetInventory", context, _callbackObjName);
					}
				));
		}
		
		/// <summary>
		/// 購入済みの情報の取得
		/// すべて取得する
		/// </summary>
		public static void Connect_RequestRestore ()
		{
			Connect_RequestRestore(DefaultSendMsgObject);
		}
		
		/// <summary>
		/// リストア
		/// 購入済みのすべての情報を取得する
		/// </summary>
		public static void Connect_RequestRestore (string _callbackObjName)
		{
			// On Android the owned purchases come back from the inventory query.
			Connect_RequestGetInventory(_callbackObjName);
		}
		
		/// <summary>
		/// 取引の終了を通知
		/// 注）ユーザーにコンテンツを渡した後に実行する事！
		/// 
		/// </summary>
		/// <param name="_productId">プロダクトID</param>
		public static void Connect_RequestTransactionFinish(string _productId, int _finishType)
		{
			// This overload always sends _isManage as true.
			Connect_RequestTransactionFinish(DefaultSendMsgObject, _productId, true, _finishType);
		}
		
		/// <summary>
		/// 取引の終了を通知
		/// 注）ユーザーにコンテンツを渡した後に実行する事！
		/// 
		/// </summary>
		/// <param name="_productId">プロダクトID</param>
		public static void Connect_RequestTransactionFinish(string _productId, bool _isManage, int _finishType)
		{
			Connect_RequestTransactionFinish(DefaultSendMsgObject, _productId, _isManage, _finishType);
		}
		
		/// <summary>
		/// 取引の終了を通知
		/// 注）ユーザーにコンテンツを渡した後に実行する事！
		/// 
		/// </summary>
		/// <param name="_productId">プロダクトID</param>
		public static void Connect_RequestTransactionFinish(string _callbackObjName, string _productId, bool _isManage, int _finishType)
		{
			// 呼び出し用のクラスとデータを生成
			AndroidJavaClass jc = new AndroidJavaClass(ANDROID_UNITY_PLAYER_NAME);
			AndroidJavaObject context = jc.GetStatic<AndroidJavaObject>(ANDROID_ACTIVITY_NAME);
			
			// スレッドを切り替えて呼び出し
			context.Call(ANDROID_PLUGIN_CALL_PROCESS,
				new AndroidJavaRunnable( () => {
						AndroidJavaClass _jc		= new AndroidJavaClass(ANDROID_PLUGIN_JAVA_NAME);
						// Call this only after the content has been given to the user. _isManage
						// and _finishType cross as a Java boolean and int.
						_jc.CallStatic("RequestTransactionFinish", context, _callbackObjName, _productId, _isManage, _finishType);
					}
				));
		}
		
		/// <summary>
		/// 取引の終了を通知
		/// 注）ユーザーにコンテンツを渡した後に実行する事！
		/// 
		/// </summary>
		/// <param name="_productId">プロダクトID</param>
		public static void Connect_RequestTransactionFinish(string _productId, bool _isManage, int _finishType, string _json, string _signatrue)
		{
			// 呼び出し用のクラスとデータを生成
			AndroidJavaClass jc = new AndroidJavaClass(ANDROID_UNITY_PLAYER_NAME);
			AndroidJavaObject context = jc.GetStatic<AndroidJavaObject>(ANDROID_ACTIVITY_NAME);
			
			// スレッドを切り替えて呼び出し
			context.Call(ANDROID_PLUGIN_CALL_PROCESS,
				new AndroidJavaRunnable( () => {
						AndroidJavaClass _jc		= new AndroidJavaClass(ANDROID_PLUGIN_JAVA_NAME);
						// The reply always goes to DefaultSendMsgObject, because this overload
						// takes no callback name. The two extra strings select a different Java
						// overload with the same name.
						_jc.CallStatic("RequestTransactionFinish", context, DefaultSendMsgObject, _productId, _isManage, _finishType, _json, _signatrue);
					}
				));
		}
		
		/// <summary>
		/// 領収書の正密性の検証を行う
		/// 本来はサーバーサイドで行う
		/// </summary>
		public static void Connect_ReceiptVerify(string _base64ReceiptData)
		{
			Connect_ReceiptVerify(DefaultSendMsgObject, _base64ReceiptData);
		}
		
		/// <summary>
		/// 領収書の正密性の検証を行う
		/// 本来はサーバーサイドで行う
		/// </summary>
		public static void Connect_ReceiptVerify(string _callbackObjName, string _base64ReceiptData)
		{
			// 呼び出し用のクラスとデータを生成
			AndroidJavaClass jc = new AndroidJavaClass(ANDROID_UNITY_PLAYER_NAME);
			AndroidJavaObject context = jc.GetStatic<AndroidJavaObject>(ANDROID_ACTIVITY_NAME);
			
			// スレッドを切り替えて呼び出し
			context.Call(ANDROID_PLUGIN_CALL_PROCESS,
				new AndroidJavaRunnable( () => {
						AndroidJavaClass _jc		= new AndroidJavaClass(ANDROID_PLUGIN_JAVA_NAME);
						// The connector checks the receipt against the purchases the billing service holds.
						_jc.CallStatic("ReceiptVerify", context, _callbackObjName, _base64ReceiptData);
					}
				));
		}
		
		/// <summary>
		/// 領収書の正密性の検証テストを行う
		/// </summary>
		public static void Connect_ReceiptVerifyTest(string _base64ReceiptData)
		{
			Connect_ReceiptVerifyTest(DefaultSendMsgObject, _base64ReceiptData);
		}
		
		/// <summary>
		/// 領収書の正密性の検証テストを行う
		/// </summary>
		public static void Connect_ReceiptVerifyTest(string _callbackObjName, string _base64ReceiptData)
		{
			// Google Play has no separate test server for receipts, so this is the normal check.
			Connect_ReceiptVerify(_callbackObjName, _base64ReceiptData);
		}
	}
}
