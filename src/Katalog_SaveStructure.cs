/*
 * Defines the shape the product file deserializes into: StoreApp holds productList, an array of
 * product entries. XmlSerializer maps public fields by name, so the field names must match the XML
 * elements. The ISerializable members are empty.
 */
using UnityEngine;
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

[Serializable]
public class Katalog_SaveStructure: ISerializable
{
    #region ISerializable Members

    public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
    {
    }
    #endregion
	
    [Serializable]
    public class StoreApp : ISerializable
    {	
		public product[] productList;
		
		public struct product
		{	
			//string harus diawali dengan R| untuk regular
			//string harus diawali dengan B| untuk bold
			public string textField01;
			public string textField02;
			public string textField03;
			public bool productNews;
			public string productDate;
			public string productLink;
			
			public string iconId;
			public string iconLink;
		}
		
		#region ISerializable Members
	
	    public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
	    {
	        
	    }
	
	    public StoreApp() { }
	    public StoreApp(SerializationInfo info, StreamingContext ctxt)
	    { 
	        
	    }
	    #endregion
	}
}
