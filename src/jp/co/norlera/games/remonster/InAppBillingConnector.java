package jp.co.norlera.games.remonster;

import android.content.Context;
import android.util.Base64;
import com.android.vending.billing.InAppBillingService;
import com.unity3d.player.UnityPlayer;
import java.nio.charset.StandardCharsets;
import java.security.KeyFactory;
import java.security.Signature;
import java.security.spec.X509EncodedKeySpec;
import org.json.JSONArray;
import org.json.JSONException;
import org.json.JSONObject;

/**
 * Android side of InAppPurchaseBinding. Unity calls each method on the UI thread with the current
 * activity; each replies once to the callback GameObject with "On" + its own name and a JSON
 * object text holding "result" and the data of that reply.
 */
public class InAppBillingConnector {
    /** Google Play's base64 X.509 RSA public key, kept from setup to check signed purchases. */
    private static String publicKey;

    public static void SetupInAppBillingService(Context context, String callbackObjName, String publicKey)
            throws JSONException {
        InAppBillingConnector.publicKey = publicKey;
        reply(callbackObjName, "SetupInAppBillingService", InAppBillingService.isBillingSupported("inapp"));
    }

    public static void RequestProductData(Context context, String callbackObjName, String productId, String payload)
            throws JSONException {
        String purchaseData = InAppBillingService.buy(productId, "inapp", payload);
        reply(callbackObjName, "RequestProductData", purchaseData != null, "purchaseData", purchaseData);
    }

    public static void RequestProductSubsData(Context context, String callbackObjName, String productId,
            String payload) throws JSONException {
        String purchaseData = InAppBillingService.buy(productId, "subs", payload);
        reply(callbackObjName, "RequestProductSubsData", purchaseData != null, "purchaseData", purchaseData);
    }

    public static void RequestGetInventory(Context context, String callbackObjName) throws JSONException {
        reply(callbackObjName, "RequestGetInventory", true,
                "purchases", new JSONArray(InAppBillingService.getPurchases()));
    }

    public static void RequestTransactionFinish(Context context, String callbackObjName, String productId,
            boolean isManage, int finishType) throws JSONException {
        JSONObject purchase = ownedPurchase("productId", productId);
        // Consuming a managed product lets the user buy it again.
        boolean result = purchase != null
                && (!isManage || InAppBillingService.consume(purchase.getString("purchaseToken")));
        reply(callbackObjName, "RequestTransactionFinish", result, "productId", productId, "finishType", finishType);
    }

    public static void RequestTransactionFinish(Context context, String callbackObjName, String productId,
            boolean isManage, int finishType, String json, String signature) throws JSONException {
        if (!verify(json, signature)) {
            reply(callbackObjName, "RequestTransactionFinish", false, "productId", productId, "finishType", finishType);
            return;
        }
        RequestTransactionFinish(context, callbackObjName, productId, isManage, finishType);
    }

    public static void ReceiptVerify(Context context, String callbackObjName, String base64ReceiptData)
            throws JSONException {
        boolean held = false;
        try {
            String purchaseToken = new JSONObject(new String(Base64.decode(base64ReceiptData, Base64.DEFAULT),
                    StandardCharsets.UTF_8)).getString("purchaseToken");
            held = ownedPurchase("purchaseToken", purchaseToken) != null;
        } catch (IllegalArgumentException | JSONException e) {
            // Not base64, or not purchase data: no purchase is held for it.
        }
        reply(callbackObjName, "ReceiptVerify", held);
    }

    /** The owned purchase whose field name holds value, or null. */
    private static JSONObject ownedPurchase(String name, String value) throws JSONException {
        for (String purchaseData : InAppBillingService.getPurchases()) {
            JSONObject purchase = new JSONObject(purchaseData);
            if (purchase.getString(name).equals(value)) {
                return purchase;
            }
        }
        return null;
    }

    /** Whether signature signs json under the public key from setup, as Google Play signs purchase data. */
    private static boolean verify(String json, String signature) {
        try {
            Signature check = Signature.getInstance("SHA1withRSA");
            check.initVerify(KeyFactory.getInstance("RSA")
                    .generatePublic(new X509EncodedKeySpec(Base64.decode(publicKey, Base64.DEFAULT))));
            check.update(json.getBytes(StandardCharsets.UTF_8));
            return check.verify(Base64.decode(signature, Base64.DEFAULT));
        } catch (Exception e) {
            return false;
        }
    }

    /** Sends "On" + method to the callback object, with result and the data's name/value pairs. */
    private static void reply(String callbackObjName, String method, boolean result, Object... data)
            throws JSONException {
        JSONObject message = new JSONObject().put("result", result);
        for (int i = 0; i < data.length; i += 2) {
            message.put((String) data[i], data[i + 1]);
        }
        UnityPlayer.UnitySendMessage(callbackObjName, "On" + method, message.toString());
    }
}
