/*
 * Parses '#'-separated text tables into rows that map column titles to strings, kept both in file
 * order and keyed by the value in the first column. Load (from a Resources text asset) and
 * LoadContent (from a string) both fill the rows through ReadContent and then rebuild the key
 * index with RefreshDataDic, which every ById getter depends on. Row-index getters read the list,
 * while ById getters read the index and return the string "-1" on any miss.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

//每行大数据
public class CSVReader
{
    public CSVReader()
    {

    }

    public CSVReader(string fileName)
    {
        Load(fileName);
    }
    public CSVReader(string fileName, string content)
    {
        LoadContent(fileName, content);
    }

    /// <summary>
    /// Alternatives are tried left to right, so a two-character break such as \r\n counts as one
    /// break rather than leaving an empty line between its two characters.
    /// </summary>
    private static string LINE_SPLIT_RE = @"\r\n|\n\r|\n|\r";

    public string FileName
    {
        get { return m_fileName; }
        set { m_fileName = value; }
    }

    private string m_fileName = "";
    /// <summary>
    /// Column titles from the header line; m_keys[0] names the column whose values key m_datadic.
    /// It stays null until some text with at least two lines has been read.
    /// </summary>
    private string[] m_keys;

    private List<Dictionary<string, string>> m_dataList = new List<Dictionary<string, string>>();

    private Dictionary<string, Dictionary<string, string>> m_datadic = new Dictionary<string, Dictionary<string, string>>();
    public Dictionary<string, Dictionary<string, string>> Datadic
    {
        get { return m_datadic; }
    }

    public List<Dictionary<string, string>> DataList
    {
        get { return m_dataList; }
    }

    /// <summary>
    /// Rebuilds the index from scratch and keeps the earliest row per ID: a later row whose ID is
    /// already indexed, e.g. a second row with ID 1001, is logged with the file name and left out
    /// of the index.
    /// </summary>
    public void RefreshDataDic()
    {
        m_datadic.Clear();
        for (int i = 0; i < m_dataList.Count; i++)
        {
            Dictionary<string, string> dr = m_dataList[i];
            string firstTypeName = m_keys[0];
            string firstTypeName_value = "-1";
            dr.TryGetValue(firstTypeName, out firstTypeName_value);
            Dictionary<string, string> temp_dr;
            if (m_datadic.TryGetValue(firstTypeName_value, out temp_dr))
            {
                Debug.LogError(m_fileName + " " + firstTypeName + "   " + firstTypeName_value + "  have added");
            }
            else
            {
                m_datadic.Add(firstTypeName_value, dr);
            }


        }
    }
    public void Load(string fileName)
    {
        m_fileName = fileName;
        Read(m_fileName);
        RefreshDataDic();
    }

    void LoadContent(string filename, string content)
    {

        m_fileName = filename;
        ReadContent(content);
        RefreshDataDic();
    }

    void Read(string file)
    {
        TextAsset binAsset = Resources.Load(file) as TextAsset;
        if (binAsset != null)
        {
            string txt = binAsset.text;
            ReadContent(txt);
        }
    }

    //读取每行的数据
    void ReadContent(string txt)
    {
        string[] allLines = Regex.Split(txt, LINE_SPLIT_RE);
        // 少于两行的都不合法
        if (allLines.Length <= 1)
        {
            return;
        }

        string[] lineKeys = allLines[1].Split('#');//第二行是列标题
        m_keys = lineKeys;
        // Rows are only appended, so reading into the same reader again adds the rows a second
        // time.
        for (int i = 2; i < allLines.Length; i++)
        {
            string[] splitLine = allLines[i].Split('#');
            // A blank line, or one whose first field is empty, is skipped, since that field is the
            // value the row is indexed by.
            if (splitLine.Length == 0 || splitLine[0] == string.Empty)
            {
                continue;
            }

            //增加一行数据
            Dictionary<string, string> dr = new Dictionary<string, string>();
            for (int j = 0; j < lineKeys.Length && j < splitLine.Length; j++)
            {
                string temp = splitLine[j];
                dr[lineKeys[j]] = temp;
            }
            m_dataList.Add(dr);
        }
    }

    public void PrintData()
    {
    }
    #region INSPECTORS
    //大表的行数
    public int num()
    {
        return m_dataList.Count;
    }

    //小表的列数
    public int keynum()
    {
        return m_keys.Length;
    }

    //获取第index行中 列名字为typeName的数据
    public string get(int dataIdx, string typeName)
    {
        //如果有错误 那么就返回空
        string temp = "";
        // dataIdx counts data rows from 0; an index past the end returns an empty string, while a
        // missing column returns null because TryGetValue resets temp.
        if (m_dataList.Count > dataIdx)
        {
            
            Dictionary<string, string> dr = m_dataList[dataIdx];

            dr.TryGetValue(typeName, out temp);

        }

        return temp;
    }

    //获取第index行中 列名字为typeName的数据
    public int getInt(int dataIdx, string typeName)
    {
        string _getString = get(dataIdx, typeName);
        int temp;
        if (!int.TryParse(_getString, out temp))
        {
            temp = -1;
        }
        return temp;
    }

    public float getFloat(int dataIdx, string typeName)
    {
        string _getString = get(dataIdx, typeName);
        float temp;
        if (!float.TryParse(_getString, out temp))
        {
            temp = -1;
        }
        return temp;
    }

    //
    ///上面是通过行号来找的Get，下面是通过ID来找的GetById
    ///取得第一个列名字为n2 的行 对应的列名字为n3的数据
    ///例如：
    ///二级道具表一共14行
    ///都有一个ID列 一个name列
    ///执行getById("220104","name") 实际上时在二级道具表的第14行找到id为220104的数据块，然后获取name列的数据
    public string getById(string id, string typeName)
    {
        // Any miss (no table loaded, unknown ID, unknown column or empty cell) returns "-1"; e.g.
        // getById("1001", "name") reads the name cell of the row whose first column is 1001.
        if (m_keys == null)
        {
            return "-1";
        }
        Dictionary<string, string> dr;
        m_datadic.TryGetValue(id, out dr);
        string temp = "-1";
        if (dr != null)
        {
            dr.TryGetValue(typeName, out temp);
        }
        if (string.IsNullOrEmpty(temp))
        {
            temp = "-1";
        }
        return temp;
    }

	// 获取离线化语言表
	public string getMultiLanById(string id, string typeName)
	{
		if (m_keys == null)
		{
			return "-1";
		}

		Dictionary<string, string> dr;
		m_datadic.TryGetValue(id, out dr);
		string temp = "-1";
		if (dr != null)
		{
			dr.TryGetValue(typeName, out temp);
		}

		if (string.IsNullOrEmpty(temp))
		{
			temp = "-1";
		} else {
			// 先随便赋值，然后再根据code查找。
			temp = MultiLanguage.Instance().getById(temp, GameDefine.GamelanDir[GameDefine.GAME_LANGUAGE]);
		}
		return temp;
	}

    /// <summary>
    /// 获取Loot表ID 数据
    /// </summary>
    /// <param name="dataIdx"></param>
    /// <param name="typeName"></param>
    /// <returns></returns>
    public string getIDByString(int dataIdx, string typeName)
    {
        string temp = string.Empty;
        // Unlike get, dataIdx here counts from 1, so dataIdx 1 reads the first data row; an index
        // past the end returns an empty string and a missing column returns null.
        if (m_dataList.Count >= dataIdx)
        {

            Dictionary<string, string> dr = m_dataList[dataIdx - 1];
            dr.TryGetValue(typeName, out temp);
        }
        if (temp == string.Empty)
        {
            return string.Empty;
        }
        return temp;
    }

    //获取id行中 列名字为typeName的数据
    public int getIntById(string id, string typeName)
    {
        string _getString = getById(id, typeName);
        int temp = -1;
        try
        {
            temp = int.Parse(_getString);
        }
        catch
        {
        }



        return temp;
    }

    public float getFloatById(string id, string typeName)
    {
        string _getString = getById(id, typeName);
        float temp = -1;
        try
        {

            temp = float.Parse(_getString);
        }
        catch
        {
            Debug.Log(id + " " + typeName + " " + temp);
        }
        return temp;
    }

    public string[] getArrayById(string id, string typeName)
    {
        string temp = getById(id, typeName);
        // A miss gives an empty array, and so does a cell holding exactly -1; otherwise a cell
        // such as 1|2|3 becomes three strings.
        if (temp == "-1")
        {
            return new string[0];
        }
        return temp.Split('|');

    }
    public Vector3 GetVect3ById(string id, string typeName)
    {
        string[] arr = getArrayById(id, typeName);
        // Only a three-part cell is converted, e.g. 0|1.5|-2 gives (0, 1.5, -2); any other number
        // of parts gives Vector3.zero.
        if (arr.Length == 3)
        {

            Vector3 hh = new Vector3(float.Parse(arr[0]), float.Parse(arr[1]), float.Parse(arr[2]));
            return hh;
        }

        return Vector3.zero;
    }
    #endregion INSPECTORS

}
