/*
 * Reads the product file from the persistent data path and deserializes its XML into the static
 * _StoreAppData, which every catalog class reads. Load is synchronous: isLoading is true only
 * during the call, so it blocks re-entry, and callers polling isLoadDone see the load as finished.
 * A missing file leaves earlier data in place, and errors are logged.
 */
using UnityEngine;
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

public class Katalog_GameSaveLoad : MonoBehaviour {

	private static string _FileLocation = Application.persistentDataPath;
	
	[HideInInspector]
	public static Katalog_SaveStructure.StoreApp _StoreAppData;

	public static bool isLoading = false;

	public static void Load(string fileName)
	{
		if(!isLoading)
		{
			try
			{
				isLoading = true;
				
				LoadXML(fileName);
			}
			catch (Exception e)
			{
				Debug.LogError(e.ToString());
			}
			finally
			{
				isLoading = false;
			}
		}
	}
	
	static byte[] StringToUTF8ByteArray(string pXmlString)
    {
      UTF8Encoding encoding = new UTF8Encoding();
      Byte[] byteArray = encoding.GetBytes(pXmlString);
      return byteArray;
    }
	
    private static object DeserializeObject(string pXmlizedString)
    {
        XmlSerializer xs = new XmlSerializer(typeof(Katalog_SaveStructure.StoreApp));
        MemoryStream memoryStream = new MemoryStream(StringToUTF8ByteArray(pXmlizedString));
        XmlReaderSettings settings = new XmlReaderSettings();
        // DTDs are rejected and no resolver is set, so the reader loads no external entities or
        // documents.
        settings.ProhibitDtd = true;
        settings.XmlResolver = null;
        XmlReader reader = XmlReader.Create(memoryStream, settings);
        return xs.Deserialize(reader);
    }

    #region XML Persistence
    private static void LoadXML(string fileName)
    {	
        // Without the file, _StoreAppData keeps its previous value, which may still be null.
        if (File.Exists(_FileLocation+"/"+fileName))
        {
			StreamReader r = File.OpenText(_FileLocation+"/"+fileName);
            string _info = r.ReadToEnd();
            r.Close();
            _StoreAppData = (Katalog_SaveStructure.StoreApp)DeserializeObject(_info);
        }
    }
    #endregion
}
