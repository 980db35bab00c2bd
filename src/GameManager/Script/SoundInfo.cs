/*
 * Holds an id and name pair; getMusicName linearly searches ReadConfigureInfo._musicInfo for the
 * first matching Id and returns that entry's Name, or an empty string if none matches.
 */
using UnityEngine;

public class SoundInfo:MonoBehaviour
{
    int id;
    string name;
    public int Id
    {
        get { return id;  }
        set { id = value; }
    }

    public string Name
    {
        get { return name; }
        set { name = value; }
    }

    public static string getMusicName(int id)
    {
        for (int i = 0; i < ReadConfigureInfo._musicInfo.Count; i++)
        {
            if (ReadConfigureInfo._musicInfo[i].Id.Equals(id))
            {
                return ReadConfigureInfo._musicInfo[i].Name;
            }
        }
        return string.Empty;
    }
}
