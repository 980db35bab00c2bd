/*
 * Saves {3, 0, 12} as "3,0,12" and splits it back. An empty array saves as an empty string, which
 * reads back as an empty array, and any part that is not a number makes int.Parse throw.
 */
using UnityEngine;

/// <summary>
/// 用 PlayerPrefs 存取 int 数组（以逗号分隔的字符串保存）
/// </summary>
public class PrefsUtil
{
    public static void SetArrayInt(string key, int[] values)
    {
        PlayerPrefs.SetString(key, string.Join(",", values));
    }

    /// <summary>
    /// 没有存过的 key 返回空数组
    /// </summary>
    public static int[] GetArrayInt(string key)
    {
        string value = PlayerPrefs.GetString(key);
        if (value.Length == 0)
        {
            return new int[0];
        }
        string[] parts = value.Split(',');
        int[] result = new int[parts.Length];
        for (int i = 0; i < parts.Length; i++)
        {
            result[i] = int.Parse(parts[i]);
        }
        return result;
    }
}
