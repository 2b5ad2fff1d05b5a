/*
 * Reads XML configuration tables from resources into prototype objects and serves them by id.
 * LoadConfigData calls LoadData once per fixed table name. Each file's root element names a type
 * in its "type" attribute, and each child node becomes an instance of that type, which fills
 * itself from the node. Each row is put in one id dictionary shared by all tables and, when ids
 * have more than four digits, in a group keyed by their first four digits. The getters cast stored
 * entries to the requested type, and Release empties both dictionaries.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Xml;
using UnityEngine;

public class PrototypeManager : ILoad
{
    /// <summary>
    /// Holds rows from every table keyed by id; a later table with the same id replaces the earlier
    /// row.
    /// </summary>
    public Dictionary<int, BasePrototype> dicAllPrototypeData; //包含所有的表数据并按ID存储
    /// <summary>
    /// Groups rows by the first four digits of a table's first id, e.g. 1001 for an id of 10010001.
    /// </summary>
    public Dictionary<int, Dictionary<int, BasePrototype>> dicAllTableData; //包含所有的表数据并按分表ID存储

    /// <summary>
    /// Private, so Instance is the only way to get an object.
    /// </summary>
    private PrototypeManager()
    {
        dicAllPrototypeData = new Dictionary<int, BasePrototype>();
        dicAllTableData = new Dictionary<int, Dictionary<int, BasePrototype>>();
    }

    private static PrototypeManager instance;

    public static PrototypeManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new PrototypeManager();
            }

            return instance;
        }
    }

#region Interface
    public void Load()
    {
        // Only marks the state; table data is read by LoadConfigData.
        state = EnumObjectState.Ready;
    }

    public void Release()
    {
        dicAllPrototypeData.Clear();
        dicAllTableData.Clear();
        // The static instance is kept, so Instance keeps returning this now empty object.
        state = EnumObjectState.Closing;
    }

    private EnumObjectState state = EnumObjectState.Initial;

    public EnumObjectState State
    {
        get { return state; }
        private set { state = value; }
    }
#endregion

    //按照表名解析数据
    private void LoadData(string name)
    {
        try
        {
            string strFilePath = "Data/Config/" + name;
            XmlDocument xmlDoc = new XmlDocument();
            // With no resolver, external DTDs and entities referenced by the file are not fetched.
            xmlDoc.XmlResolver = null;
            string str = FileTools.GetResourcesFileToString(strFilePath);

            // A missing or empty file is logged and skipped, leaving both dictionaries unchanged.
            if (str == null || str.Length == 0)
            {
                GameDebug.Log("是不是版本表配置错误，没找到此表或文件格式不正确！");
                return;
            }

            xmlDoc.LoadXml(str);
            Type tableType = null;
            // The root element is taken to be the second top-level node, after the declaration;
            // any other layout throws and is caught below.
            XmlNode rootNode = xmlDoc.FirstChild;
            rootNode = rootNode.NextSibling;
            XmlElement rootElement = (XmlElement) rootNode;
            string strTableType = rootElement.Attributes["type"].Value;
            
            // Only the executing assembly is searched, by full type name.
            tableType = Assembly.GetExecutingAssembly().GetType(strTableType);

            if (tableType == null)
            {
                GameDebug.Log("name = " + name + " 此表可能为新加表，请加入解析类！");
                return;
            }
            Dictionary<int, BasePrototype> tempDicAllData = new Dictionary<int, BasePrototype>();

            XmlNodeList nodelist = rootNode.ChildNodes;
            for (int i = 0; i < nodelist.Count; i++)
            {
                XmlNode node = nodelist[i];

                // A type that is not a BasePrototype gives null here, so the LoadData call throws
                // and the rest of the file is abandoned.
                BasePrototype tempData = Activator.CreateInstance(tableType) as BasePrototype;
                tempData.LoadData(node);

                if (dicAllPrototypeData.ContainsKey(tempData.PrototypeId))
                {
                    dicAllPrototypeData[tempData.PrototypeId] = tempData;
                }
                else
                {
                    dicAllPrototypeData.Add(tempData.PrototypeId, tempData);
                }

                // A duplicate id within one file throws here after earlier rows were already put
                // in the shared dictionary.
                tempDicAllData.Add(tempData.PrototypeId, tempData);
            }

            if (tempDicAllData.Count != 0)
            {
                int key = 0;
                List<int> keylist = new List<int>(); //不然你怎么取要加的分表ID号呢

                keylist.AddRange(tempDicAllData.Keys);

                // Only the first enumerated key is checked: id 10010001 has 8 digits and is
                // grouped under 1001, while id 123 has 3 and the table stays ungrouped.
                if (keylist[0].ToString().Length > 4) //如果ID长度大于4,我可以按照ID号前4位做为分表ID号，如果是传统表，就不会取数据啦~
                {
                    key = int.Parse(keylist[0].ToString().Remove(4)); //将它取出来，可以根据自己需求自己去定义分表ID类型，我这里是用的int型

                    if (dicAllTableData.ContainsKey(key))
                    {
                        // A later table whose ids share the same prefix replaces the whole group.
                        dicAllTableData[key] = tempDicAllData;
                    }
                    else
                    {
                        dicAllTableData.Add(key, tempDicAllData);
                    }
                }
              
            }

        }
        catch (Exception)
        {
            // Any failure is reduced to this message with the table name; the exception itself is
            // not logged.
            GameDebug.LogError("配置表文件格式错啦！！！！！  name = " + name);
        }
    }

    /// <summary>
    /// Tables load in this fixed order, which decides which row wins when ids repeat across tables.
    /// </summary>
    public void LoadConfigData(int minTableId,int maxTableId)
    {
        LoadData("AudioPrototype");
        LoadData("LanguagePrototype");
        LoadData("Area");
        LoadData("Constellation");
        LoadData("InteractPrototype");
        LoadData("LevelPrototype");
        LoadData("RolePrototype");
        LoadData("BarragePrototype");
        LoadData("ContestPrototype");
        LoadData("ShopPrototype");
    }

//以下封装了获取数据的接口

    public T GetPrototype<T>(int prototypeID) where T : BasePrototype
    {
        BasePrototype data = null;
        // A stored row of a different type makes the cast below throw an InvalidCastException.
        if (dicAllPrototypeData.TryGetValue(prototypeID, out data))
        {
            if(null == data)
            {
                return (T)(object)null;
            }
            return (T)data;
        }
        // An unknown id is logged as an error and yields null.
        GameDebug.LogError("此表中没有此ID GetPrototype = " + typeof(T).Name + "   prototypeID = " + prototypeID);
        return null;
    }

    //获取某一张分表的数据
    public Dictionary<int, T> GetPrototypeTable<T>(int tableId) where T : BasePrototype
    {
        // Returns a new dictionary, empty for an unknown table id.
        Dictionary<int, T> dicTemp = new Dictionary<int, T>();

        if (dicAllTableData.ContainsKey(tableId))
        {
            Dictionary<int, BasePrototype> dicPrototypeTemp = dicAllTableData[tableId];
            foreach (KeyValuePair<int, BasePrototype> kv in dicPrototypeTemp)
            {
                dicTemp.Add(kv.Key, (T)kv.Value);
            }
        }
        return dicTemp;
    }

    //获取某一张分表的数据
    public List<T> GetPrototypeList<T>(int tableId) where T : BasePrototype 
    {
        // Same as GetPrototypeTable but as a list, in the group's enumeration order.
        List<T> dataList = new List<T>();

        if (dicAllTableData.ContainsKey(tableId))
        {
            Dictionary<int, BasePrototype> dicPrototypeTemp = dicAllTableData[tableId];
            foreach (KeyValuePair<int, BasePrototype> kv in dicPrototypeTemp)
            {
                dataList.Add((T)kv.Value);
            }
        }
        return dataList;
    }

}
