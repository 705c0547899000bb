/*
 * Wraps XmlSerializer to turn objects into indented UTF-8 XML strings and back, and uses that
 * round trip for DeepClone. Deserialize logs failures and returns null, while Serialize returns an
 * empty string on any failure.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Xml.Serialization;
using System.Xml;
using UnityEngine;

#pragma warning disable 1591
public class XmlHelper
{
    public static object DeserializeByPath(string filePath, Type ThisType)
    {
       // File read errors are not caught here; only XML errors inside Deserialize are.
       return Deserialize(File.ReadAllText(filePath), ThisType);
    }

    public static object Deserialize(string Xml, Type ThisType)
    {
        XmlSerializer deseriSerializer = new XmlSerializer(ThisType);
        object deseriedObj;
        try
        {
            using (StringReader reader = new StringReader(Xml))
            {
                deseriedObj = deseriSerializer.Deserialize(reader);
            }
        }
        catch (System.Exception e)
        {
            UnityEngine.Debug.Log("DeserilizeAnObject Exception: {0}" + e.Message);
            return null;
        }
        return deseriedObj;
    }

    public static string Serialize(object ObjectToSerialize)
    {
        string xmlStr = null;

        try
        {
            XmlSerializer serializer = new XmlSerializer(ObjectToSerialize.GetType());
            using (MemoryStream stream = new MemoryStream())
            {
                // UTF-8 without a byte-order mark, so the resulting string does not begin with
                // one.
                XmlTextWriter xtw = new XmlTextWriter(stream, new UTF8Encoding(false));
                xtw.Formatting = Formatting.Indented;//xml节点缩紧对齐
                serializer.Serialize(xtw, ObjectToSerialize);

                xtw.Flush();
                xtw.Close();
                // This decoder throws on invalid bytes, and the catch turns that into an empty
                // string.
                UTF8Encoding utf = new UTF8Encoding(false, true);

                byte[] datas = stream.ToArray();

                xmlStr = utf.GetString(datas);
            }
        }
        catch (System.Exception)
        {
            xmlStr = "";
        }

        return  xmlStr;
    }

    public static object DeepClone(object target)
    {
        // Only what XmlSerializer can write and read back is copied; if serialization fails, the
        // empty string makes Deserialize return null.
        return XmlHelper.Deserialize(XmlHelper.Serialize(target), target.GetType());
    }
}
