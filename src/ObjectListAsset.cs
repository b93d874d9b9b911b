/*
 * Indexes a list of assets by lower-cased name when enabled, so they can be fetched
 * case-insensitively and optionally cast to a requested type.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class ObjectListAsset : ScriptableObject
{
    public Object[] objects;

    private List<NamedObject> list;

    private void OnEnable()
    {
        if (objects != null)
        {
            // Null entries are dropped; duplicate names keep every entry, but lookups return the
            // first one in array order.
            list = (from o in objects
                    where o != null
                    select new NamedObject { name = o.name.ToLower(), obj = o })
                    .ToList();
            return;
        }

        list = null;
    }

    public T GetObject<T>(string name) where T : Object
    {
        T res = null;

        string nameLower = name.ToLower();

        // Matching ignores case, so "Hero" finds an asset named "hero"; a found object of the
        // wrong type yields null.
        NamedObject no = (from _no in list
                          where _no.name == nameLower
                          select _no).FirstOrDefault();
        if (no != null)
        {
            res = no.obj as T;
        }

        return res;
    }

    public Object GetObject(string name)
    {
        return GetObject<Object>(name);
    }

    private class NamedObject
    {
        public string name;
        public Object obj;
    }

}
