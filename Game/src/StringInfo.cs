/*
 * Localizes a UILabel. Start saves the label's original text as the lookup key, registers the
 * component with StringInfoManager, and replaces the text with the current language's string.
 * UpdateString repeats the lookup on demand.
 */
using System.Collections.Generic;
using UnityEngine;
using Common;

//组件名需要和文本类型名一致，否则代码会有异常。
public class StringInfo : MonoBehaviour
{
    string SaveStr=string.Empty;

    void Start ()
    {

        SaveStr = GetComponent<UILabel>().text;
        //保存当前Label
        StringInfoManager.StringList.Add(this);
        //加载当前语言字符串
        string StrLan=StringInfoParser.GetString(SaveStr,GameGlobal.StringType);

        // An empty result keeps the original text here, whereas UpdateString assigns whatever the
        // lookup returns.
        if(StrLan ==string.Empty)
            return;

        GetComponent<UILabel>().text = StrLan; 
	}

    void OnDestroy()
    {
        //删除当前Label
        StringInfoManager.StringList.Remove(this);
    }

    public void UpdateString()
    {
        GetComponent<UILabel>().text = StringInfoParser.GetString(SaveStr,GameGlobal.StringType);
    }
}
