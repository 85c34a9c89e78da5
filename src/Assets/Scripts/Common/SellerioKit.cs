/*
 * Static kit of extension helpers used across the game: a cached screen aspect ratio and language
 * flag, coroutine delays on any MonoBehaviour, XML loading and typed attribute parsing,
 * string-to-number and enum conversions, child clearing, and bulk scale or position setters for
 * lists of transforms. Ratio and IFEnglish each pair a first-read flag with a cached value, so the
 * screen or system language is read only once per run. The other methods keep no state and can be
 * called in any order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using DG.Tweening;
using UnityEngine;

public static class SellerioKit
{
    /// <summary>
    /// Cleared on the first read of Ratio; from then on hwratio is returned unchanged, even if the
    /// screen size later changes.
    /// </summary>
    private static bool firstloadratio = true;
    private static float hwratio;
    public static float Ratio
    {
        get
        {
            if (firstloadratio)
            {
                // Width over height, so landscape screens give values above 1: 1334×750 gives
                // about 1.78, 1024×768 about 1.33.
                hwratio = (float)Screen.width / (float)Screen.height;
                firstloadratio = false;
            }

            return hwratio;
        }
    }


    private static bool firstload = true;
    private static bool isenglish;
    public static bool IFEnglish
    {
        get
        {
            if (firstload)
            {
                // Every system language except the three Chinese values counts as English, so a
                // French device also gets true.
                isenglish = !(Application.systemLanguage == SystemLanguage.Chinese ||
                             Application.systemLanguage == SystemLanguage.ChineseSimplified ||
                             Application.systemLanguage == SystemLanguage.ChineseTraditional);
                firstload = false;
            }
            return isenglish;
        }

    }



    /// <summary>
    /// 事件/方法延时委托
    /// </summary>
    /// <param name="selfBehaviour">this</param>
    /// <param name="seconds">时间/秒</param>
    /// <param name="delayEvent">延时后执行事件</param>
    public static void Delay<T>(this T selfBehaviour, float seconds, Action delayEvent) where T : MonoBehaviour
    {
        // The coroutine runs on selfBehaviour, so destroying or deactivating that object stops it
        // and delayEvent never fires.
        selfBehaviour.StartCoroutine(DelayEvent(seconds, delayEvent));
    }
    public static IEnumerator DelayEvent(float seconds, Action delayEvent)
    {
        // WaitForSeconds counts scaled game time, so a timeScale of 0 holds the event back.
        yield return new WaitForSeconds(seconds);
        delayEvent();
    }

    /// <summary>
    /// 得到单个xmlroot的所有子节点List
    /// </summary>
    public static XmlNodeList GetXmlNodeList(this XmlDocument xml, string path, string rootname, XmlPathType type)
    {
        // With no resolver, Load does not fetch external DTDs or entities the document refers to.
        xml.XmlResolver = null;
        switch (type)
        {
            // Content means path holds the XML text itself, not a file name.
            case XmlPathType.Content:
                {
                    xml.LoadXml(path);
                }break;
            case XmlPathType.Local:
                {
                    // Local reads a file relative to persistentDataPath; the reader is disposed as
                    // soon as loading ends.
                    using (XmlReader reader = XmlReader.Create(Application.persistentDataPath + "/" + path)) xml.Load(reader);
                }break;
            // Any other value loads nothing and queries whatever the document already holds.
            default:
                break;
        }
       

        // rootname is an XPath expression; if nothing matches, rootnode is null and reading
        // ChildNodes throws.
        XmlNode rootnode = xml.SelectSingleNode(rootname);//得到该根据点
        XmlNodeList xmllist = rootnode.ChildNodes;//得到该节点下所有的子节点
        return xmllist;
    }

    /// <summary>
    /// 获取节点XmlElement的属性
    /// </summary>
    public static T GetAttribute<T>(this XmlElement xe, string attribute_name)
    {
        string str = xe.GetAttribute(attribute_name);

        // Goes through ToT, so the attribute text must convert to T or a conversion exception is
        // thrown.
        return str.ToT<T>();
    }
    /// <summary>
    /// 将字符串转换成任意类型(string除外，因为base.Split(',')自带该方法)
    /// </summary>
    public static T ToT<T>(this string _str)
    {
        // Invariant culture fixes the decimal separator to a dot, so "1.5" reads as 1.5 on every
        // device locale.
        T value = (T)Convert.ChangeType(_str, typeof(T), System.Globalization.CultureInfo.InvariantCulture);
        return value;
    }
    /// <summary>  
    /// 将"初始"等字符串转换成枚举(扩展方法)
    /// </summary>  
    public static T ToEnum<T>(this string enumtext)
    {
        // Enum.Parse matches member names case-sensitively and throws when the text names no
        // member.
        T value = (T)Enum.Parse(typeof(T), enumtext);
        return value;
    }
    public static int ToInt(this string _string)
    {
        return int.Parse(_string);
    }

    public enum XmlPathType
    {
        Content,
        Local
    }
    public static float ToFloat(this string _string)
    {
        return float.Parse(_string, System.Globalization.CultureInfo.InvariantCulture);
    }

    public static List<T> ChangeToList<T>(this T[] ts)
    {
        List<T> a = new List<T>();
        for (int i = 0; i < ts.Length; i++)
        {
            a.Add(ts[i]);
        }
        return a;
    }
    /// <summary>
    /// 清空Transform的子物体
    /// </summary>
    /// <param name="parent"></param>
    public static void ClearChild(this Transform parent)
    {
        // Destroy is deferred to the end of the frame, so the children stay enumerable throughout
        // the loop.
        foreach (Transform child in parent)
        {
            GameObject.Destroy(child.gameObject);
        }
    }
    /// <summary>
    /// 清空GO的子物体
    /// </summary>
    public static void ClearChild(this GameObject parent)
    {
        foreach (Transform child in parent.transform)
        {
            GameObject.Destroy(child.gameObject);
        }
    }

    /// <summary>
    /// 获取当前正在运行的动画片段名称
    /// </summary>
    public static AnimationClip PlayingAnimClipName(this Animator anim)
    {
        // Reads only layer 0 and the first clip of its current state; with no clip playing the
        // array is empty and indexing throws.
        return anim.GetCurrentAnimatorClipInfo(0)[0].clip;//animator 的第一层的第一个 clip
    }

    /// <summary>
    /// Each AllTo method assigns the same value to every element; an empty list is left untouched.
    /// </summary>
    public static void AllToScale(this List<RectTransform> list,Vector3 scale)
    {
        for (int i = 0; i < list.Count; i++)
        {
            list[i].localScale = scale;
        }
    }
    public static void AllToScale(this List<Transform> list, Vector3 scale)
    {
        for (int i = 0; i < list.Count; i++)
        {
            list[i].localScale = scale;
        }
    }
    public static void AllToAnchorPos(this List<RectTransform> list, Vector2 anchorpos)
    {
        for (int i = 0; i < list.Count; i++)
        {
            list[i].anchoredPosition = anchorpos;
        }
    }
    public static void AllToLocalPostion(this List<RectTransform> list, Vector3 pos)
    {
        for (int i = 0; i < list.Count; i++)
        {
            list[i].localPosition = pos;
        }
    }
    public static void AllToPostion(this List<RectTransform> list, Vector3 pos)
    {
        for (int i = 0; i < list.Count; i++)
        {
            list[i].position = pos;
        }
    }

    public static void AllToLocalPostion(this List<Transform> list, Vector3 pos)
    {
        for (int i = 0; i < list.Count; i++)
        {
            list[i].localPosition = pos;
        }
    }
    public static void AllToPostion(this List<Transform> list, Vector3 pos)
    {
        for (int i = 0; i < list.Count; i++)
        {
            list[i].position = pos;
        }
    }
}
