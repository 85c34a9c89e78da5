/*
 * Exposes the player's role record, id 1001 in GameDataReader.roledict, or null before that
 * dictionary exists.
 */
using UnityEngine;

public class PlayerInfo : MonoBehaviour
{
    public static PlayerInfo _instance;
    public static RoleInfoClass playerinfo
    {
        get
        {
            if (GameDataReader.roledict!=null)
            {
                return GameDataReader.roledict[1001];
            }
            return null;
        }
    }

    void Awake()
    {
        _instance = this;
    }
}
