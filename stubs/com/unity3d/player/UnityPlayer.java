package com.unity3d.player;

/**
 * Stand-in for Unity's Java player (Unity is an engine and is not rebuilt here): UnitySendMessage
 * prints the message it would hand to a GameObject and keeps it where a test can read it.
 */
public class UnityPlayer {
    /** The last message sent, as "gameObject method message". */
    public static String lastMessage;

    public static void UnitySendMessage(String gameObject, String method, String message) {
        lastMessage = gameObject + " " + method + " " + message;
        System.out.println(lastMessage);
    }
}
