/*
 * Estimates reading time in seconds from the space-separated word count, at 233 words per minute.
 */
using UnityEngine;

public class DialogsUtil {
    public static int CalculateTimeToRead(string txt) {
        //https://infogalactic.com/info/Words_per_minute
        int numberWords = txt.Split(" ".ToCharArray()).Length + 1; //min 1 seg
        return Mathf.RoundToInt(60f * numberWords / 233f);
    }
}
