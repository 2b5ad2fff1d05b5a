/*
 * Estimates the width of single-line text for an NGUI label from its font size alone, without
 * reading glyph metrics: any char above 127 counts one font size, and every other char counts
 * half. SubString uses that estimate to split text where it stops fitting in a line's remaining
 * width, taking lineWidth characters at a time.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 文字宽度计算：中文等宽字符占一个字号宽，其他字符占半个
/// </summary>
public static class FontUtility
{
    /// <summary>
    /// 文字显示的大小（单行）
    /// </summary>
    public static Vector2 Measure(UILabel label, string text)
    {
        float width = 0f;
        foreach (char c in text)
        {
            width += CharWidth(label, c);
        }
        return new Vector2(width, label.fontSize);
    }

    /// <summary>
    /// 截取能放进剩余宽度的部分：返回 [放得下的部分, 剩下的部分]（剩下为空时只有一项）
    /// </summary>
    /// <param name="lineWidth">每次截取的字符数</param>
    /// <param name="surplusWidth">当前行剩余宽度</param>
    /// <param name="surplusLeft">截取后该行剩余的宽度</param>
    public static List<string> SubString(string text, int lineWidth, int surplusWidth, out int surplusLeft, UILabel label)
    {
        int length = 0;
        float used = 0f;
        while (length < text.Length)
        {
            // A chunk that would overflow is not taken in part. Example with font 20, lineWidth 2,
            // surplusWidth 50 and text "ab中文": "ab" is 20 wide and fits, so used is 20. "中文" is 40
            // wide, and 60 is over 50, so the loop stops. The result is ["ab", "中文"] with
            // surplusLeft 30.
            int step = Mathf.Min(lineWidth, text.Length - length);
            float width = Measure(label, text.Substring(length, step)).x;
            if (used + width > surplusWidth)
            {
                break;
            }
            used += width;
            length += step;
        }

        // The int cast drops any half-unit left in used when the font size is odd, so surplusLeft
        // can be slightly larger than the exact remainder.
        surplusLeft = surplusWidth - (int)used;
        List<string> list = new List<string>();
        list.Add(text.Substring(0, length));
        if (length < text.Length)
        {
            list.Add(text.Substring(length));
        }
        return list;
    }

    private static float CharWidth(UILabel label, char c)
    {
        return c > 127 ? label.fontSize : label.fontSize / 2f;
    }
}
