/*
 * Finds UI objects under one root GameObject by child path and type, and caches each result per
 * path and type. All GetUIElement overloads lead to the path-and-type version, which calls
 * GetElement on the first request and stores its result, including null. Later calls return the
 * stored object without searching again. An empty path stands for the root itself.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public partial class CommonUIElemHolder
{
    public static bool showLog = false;
    public GameObject mRoot;

    /// <summary>
    /// The outer key is the path given to Find and the inner key is the requested type; failed
    /// lookups stay cached as null.
    /// </summary>
    Dictionary<string, Dictionary<Type, UnityEngine.Object>> dictUIElements = new Dictionary<string, Dictionary<Type, UnityEngine.Object>>();

    public CommonUIElemHolder(GameObject root)
    {
        mRoot = root;
    }

    /// <summary>
    /// 获取界面元素
    ///	这个方法可以从具体的UI上下文中调用，返回具体的UI脚本
    /// </summary>
    public ET GetUIElement<ET>() where ET : UnityEngine.Object
    {
        return GetUIElement<ET>("") ;
    }

    public ET GetUIElement<ET>(string pathName) where ET : UnityEngine.Object
    {
        // The `as` cast yields null when the cached object is not an ET.
        return GetUIElement(pathName, typeof(ET)) as ET;
    }

    public UnityEngine.Object GetUIElement(string pathName, Type type)
    {
        if (!dictUIElements.ContainsKey(pathName))
        {
            dictUIElements.Add(pathName, new Dictionary<Type, UnityEngine.Object>());
            dictUIElements[pathName].Add(type, GetElement(pathName, type));
        }
        else if (!dictUIElements[pathName].ContainsKey(type))
        {
            dictUIElements[pathName].Add(type, GetElement(pathName, type));
        }
        return dictUIElements[pathName][type];
    }

    private UnityEngine.Object GetElement(string pathName, Type type)
    {
        Transform element;

        if (pathName == "")
        {
            element = mRoot.transform;
        }
        else
        {
            element = mRoot.transform.Find(pathName);
        }
        if (element == null)
        {
            if (showLog)
            {
                NDebug.Log(string.Format("<color=#FF5B0F>未能从{0}中找到{1}</color>", mRoot.name, pathName));
            }
            return null;
        }
        UnityEngine.Object t = element.gameObject;

        // A GameObject is returned as the object itself; any other type is fetched with
        // GetComponent.
        if (type != typeof(GameObject))
        {
            t = element.GetComponent(type);
        }
        if (t == null)
        {
            if (showLog)
            {
                NDebug.LogError(string.Format("GameObject {0}/{1} 中，未找到{2}组件", mRoot.name, pathName, type));
            }
            return null;
        }

        return t;
    }


}
