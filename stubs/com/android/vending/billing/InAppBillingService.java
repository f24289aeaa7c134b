package com.android.vending.billing;

import java.util.ArrayList;
import java.util.List;
import java.util.stream.Collectors;
import org.json.JSONException;
import org.json.JSONObject;

/**
 * Stand-in for Google Play's in-app billing service, in memory, with only what the connector calls.
 * It answers unpaid, so nothing is bought, unless a test sets {@link #paid}. It makes no signature:
 * it has no Google key.
 */
public class InAppBillingService {
    /** Whether the user pays when asked; only a test sets it. */
    public static boolean paid;

    private static final List<JSONObject> owned = new ArrayList<>();
    private static int lastToken;

    public static boolean isBillingSupported(String type) {
        return "inapp".equals(type) || "subs".equals(type);
    }

    /** Buys productId; returns the purchase data, or null when unpaid, refused or already owned. */
    public static String buy(String productId, String type, String developerPayload) throws JSONException {
        if (!paid || productId == null || productId.isEmpty()) {
            return null;
        }
        for (JSONObject purchase : owned) {
            if (purchase.getString("productId").equals(productId)) {
                return null;
            }
        }
        JSONObject purchase = new JSONObject().put("productId", productId).put("type", type)
                .put("purchaseToken", "token" + ++lastToken).put("developerPayload", developerPayload);
        owned.add(purchase);
        return purchase.toString();
    }

    /** The data of every owned purchase, in-app and subscriptions. */
    public static List<String> getPurchases() {
        return owned.stream().map(JSONObject::toString).collect(Collectors.toList());
    }

    /** Consumes the owned purchase of purchaseToken, so that its product can be bought again. */
    public static boolean consume(String purchaseToken) {
        return owned.removeIf(purchase -> purchase.optString("purchaseToken").equals(purchaseToken));
    }
}
