package jp.co.norlera.games.remonster;

import static org.junit.Assert.assertEquals;
import static org.junit.Assert.assertFalse;
import static org.junit.Assert.assertTrue;

import android.app.Activity;
import android.util.Base64;
import com.android.vending.billing.InAppBillingService;
import com.unity3d.player.UnityPlayer;
import java.nio.charset.StandardCharsets;
import org.json.JSONObject;
import org.junit.Before;
import org.junit.Test;
import org.junit.runner.RunWith;
import org.robolectric.Robolectric;
import org.robolectric.RobolectricTestRunner;
import org.robolectric.annotation.Config;

/** Calls the connector as Unity does, with Robolectric's activity, and reads its reply. */
@RunWith(RobolectricTestRunner.class)
@Config(sdk = 33)
public class InAppBillingConnectorTest {
    private static final String KEY = "YOUR_GOOGLE_PLAY_LICENSE_PUBLIC_KEY";
    private Activity activity;

    @Before
    public void setUp() throws Exception {
        activity = Robolectric.buildActivity(Activity.class).setup().get();
        InAppBillingConnector.SetupInAppBillingService(activity, "Shop", KEY);
        InAppBillingService.paid = true;
    }

    private static JSONObject reply(String method) throws Exception {
        String prefix = "Shop On" + method + " ";
        assertTrue(UnityPlayer.lastMessage, UnityPlayer.lastMessage.startsWith(prefix));
        return new JSONObject(UnityPlayer.lastMessage.substring(prefix.length()));
    }

    private JSONObject buy(String productId) throws Exception {
        InAppBillingConnector.RequestProductData(activity, "Shop", productId, "payload-" + productId);
        return reply("RequestProductData");
    }

    private String inventory() throws Exception {
        InAppBillingConnector.RequestGetInventory(activity, "Shop");
        return reply("RequestGetInventory").getJSONArray("purchases").toString();
    }

    @Test
    public void setupRepliesBillingSupported() throws Exception {
        // setUp has just set up billing.
        assertTrue(reply("SetupInAppBillingService").getBoolean("result"));
    }

    @Test
    public void purchaseAnswersUnpaidUnlessPaid() throws Exception {
        InAppBillingService.paid = false;
        assertFalse(buy("gem").getBoolean("result"));
        InAppBillingService.paid = true;
        JSONObject purchase = new JSONObject(buy("gem").getString("purchaseData"));
        assertEquals("gem", purchase.getString("productId"));
        assertEquals("payload-gem", purchase.getString("developerPayload"));
    }

    @Test
    public void subscriptionIsBoughtAsSubs() throws Exception {
        InAppBillingConnector.RequestProductSubsData(activity, "Shop", "pass", "p");
        JSONObject purchase = new JSONObject(reply("RequestProductSubsData").getString("purchaseData"));
        assertEquals("subs", purchase.getString("type"));
    }

    @Test
    public void inventoryListsWhatWasBought() throws Exception {
        buy("sword");
        assertTrue(inventory().contains("sword"));
    }

    @Test
    public void finishConsumesThePurchase() throws Exception {
        buy("potion");
        InAppBillingConnector.RequestTransactionFinish(activity, "Shop", "potion", true, 2);
        JSONObject finished = reply("RequestTransactionFinish");
        assertTrue(finished.getBoolean("result"));
        assertEquals(2, finished.getInt("finishType"));
        assertFalse(inventory().contains("potion"));
        InAppBillingConnector.RequestTransactionFinish(activity, "Shop", "potion", true, 2);
        assertFalse(reply("RequestTransactionFinish").getBoolean("result"));
    }

    @Test
    public void checkedFinishIsRefusedUnderThePlaceholderKey() throws Exception {
        String purchaseData = buy("shield").getString("purchaseData");
        InAppBillingConnector.RequestTransactionFinish(activity, "Shop", "shield", true, 1, purchaseData, "c2ln");
        assertFalse(reply("RequestTransactionFinish").getBoolean("result"));
        assertTrue(inventory().contains("shield"));
    }

    @Test
    public void receiptVerifiesOnlyAnOwnedPurchase() throws Exception {
        byte[] purchaseData = buy("ring").getString("purchaseData").getBytes(StandardCharsets.UTF_8);
        InAppBillingConnector.ReceiptVerify(activity, "Shop", Base64.encodeToString(purchaseData, Base64.NO_WRAP));
        assertTrue(reply("ReceiptVerify").getBoolean("result"));
        InAppBillingConnector.ReceiptVerify(activity, "Shop", "not base64 %%");
        assertFalse(reply("ReceiptVerify").getBoolean("result"));
    }
}
