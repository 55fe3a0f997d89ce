/*
 * Provides the shared catalog steps. It posts a check request to the server, saves the downloaded
 * product file under the persistent data path, has Katalog_GameSaveLoad parse it, deletes cached
 * icons no product refers to, and loads icons one at a time into the products sprites. In the
 * image chain, CekGambarDlu chooses disk or web for dataProducts[currentLoadPic]. Web images are
 * also saved as PNG, and FinishLoadOneFile advances the index and repeats until the end or a
 * failure. Start must run first, since it sets the file location and name.
 */
using UnityEngine;
using System.Collections;
using System;
using System.IO;
using System.Collections.Generic;

public class Katalog_Base : MonoBehaviour {
	
	[HideInInspector]
	public string _Product_Name;
	private string _Store_Name = "PlayStore";
	
	//special power for certain case
	[HideInInspector]
	public bool isEnableLink = true;
	[HideInInspector]
	public bool brokenImage = false;
	[HideInInspector]
	public static bool showTipsDialog = true;
	public static bool newsUpdate;
	[HideInInspector]
	public static bool doUpdateNews = true;

    //kita tidak tahu user sudah pernah masuk ke
    //aplikasi ini atau belum, jadi dari awal kita 
    //harus yakin bahwa save structure harus dibuild
	[HideInInspector]
	public static bool buildSaveStructure = true;

//setup link
	private string _SQL_URL = "http://www.catalog-server.example/pageDbMobile/createXML.php";
	private string _Download_URL = "http://www.catalog-server.example/pageDbMobile/v.2.0/";
	private string _FileLocation;
	private string _FileName;
	[HideInInspector]
	public List<Katalog_SaveStructure.StoreApp.product> dataProducts = new List<Katalog_SaveStructure.StoreApp.product>();
	[HideInInspector]
	public List<exSprite> products = new List<exSprite>();
	
	private string _IMAGE_URL = "http://www.catalog-server.example/pageDbMobile/Images/";
	[HideInInspector]
	public List<string> judulGambar = new List<string>();
	
	//setup koneksi ke server
	public WWW wwwReturnSQL;
	/// <summary>
	/// Static, so every catalog class reuses one connection-problem label.
	/// </summary>
	public static SpriteText conProblem;
	
	[HideInInspector]
	public int currentLoadPic;
	private Texture2D texDownload;
	
	public virtual IEnumerator connectToSQL()
    {
			WWWForm wwwSQL = new WWWForm();
			wwwSQL.AddField("unityScript_hash", "hashcode");
			wwwSQL.AddField("Request", "checkUpdate");
            wwwSQL.AddField("Store", _Store_Name);
			wwwReturnSQL = new WWW(_SQL_URL,wwwSQL);
			
			// Yielding the WWW waits until the request completes; callers read error and text
			// afterwards.
			yield return wwwReturnSQL; 
	}
	
	public static void hideConProblem( bool value )
	{
		if( conProblem )
		{
			conProblem.Hide(value);
		}
	}
	
	public virtual IEnumerator DownloadProductFile(string newHashCode)
	{
		WWW www = new WWW(_Download_URL+_FileName);
		yield return www;
		
		if(www.error == null)
		{
			// Overwrites the local product file. The response text passed in is stored under
			// _ProductFile_HashCode only after a successful download.
			StreamWriter swriter = new StreamWriter(_FileLocation+"/"+_FileName);
			swriter.Write(www.text);
			swriter.Close();
			
			PlayerPrefs.SetString("_ProductFile_HashCode", newHashCode);
		}
		

        //kita paksa buildSaveStructure = true karena kita tidak tau apakah ini
        //case produk milik sendiri atau bukan
		buildSaveStructure = true;
	}
	
	/// <summary>
	/// First counts the leading run of news products. Then each news product's productDate is
	/// checked against PlayerPrefs keys ProductDate[0] to ProductDate[prodCount-1]. For example,
	/// for [news d1, news d2, other] with only ProductDate[0]=d1 stored, prodCount is 2, d2 matches
	/// no key, and the method sets newsUpdate and returns true. It returns false when no data is
	/// loaded.
	/// </summary>
	public static bool isAnyNewsUpdate()
	{
		bool isUpdate = false;
		
		if(Katalog_GameSaveLoad._StoreAppData == null)
		{
			return false;
		}
		
		int prodCount = 0;
    	for(int i=0; i<Katalog_GameSaveLoad._StoreAppData.productList.Length; i++)
		{
        	if(Katalog_GameSaveLoad._StoreAppData.productList[i].productNews)
			{
				prodCount++;
			}
			else
			{
				break;
			}
		}

    	for(int i=0; i<Katalog_GameSaveLoad._StoreAppData.productList.Length; i++)
		{
        	if(Katalog_GameSaveLoad._StoreAppData.productList[i].productNews)
			{
				isUpdate = true;
				for(int j=0; j<prodCount; j++)
				{
					if(Katalog_GameSaveLoad._StoreAppData.productList[i].productDate == PlayerPrefs.GetString("ProductDate["+j+"]", "NULL"))
					{
						isUpdate = false;
						break;
					}
				}
				
				if(isUpdate)
				{
					newsUpdate = true;
					break;
				}
			}
		}
		
		return isUpdate;
	}

    public void loadDataProducts()
    {
		Katalog_GameSaveLoad.Load(_FileName);
    }
	public bool isLoadDone()
	{
		return !Katalog_GameSaveLoad.isLoading;
	}
	/// <summary>
	/// Deletes every file in the images folder whose name matches no product's iconId.
	/// _StoreAppData must already be loaded. The name is found by stripping persistentDataPath plus
	/// "/images/", which matches the _FileLocation set in Start.
	/// </summary>
	public void removeAllUnidentifiedData()
	{
		string dirPath = _FileLocation+ "/images/";
		if( Directory.Exists(dirPath) )
		{
			string[] filesIcons = Directory.GetFiles(dirPath);
			for(int i=0; i<filesIcons.Length; i++)
			{
				bool dataIconUnused = true;
				for(int j=0; j<Katalog_GameSaveLoad._StoreAppData.productList.Length; j++)
				{
					if(filesIcons[i].Substring((Application.persistentDataPath + "/images/").Length) == Katalog_GameSaveLoad._StoreAppData.productList[j].iconId)
					{
						dataIconUnused = false;
						break;
					}
				}
				
				if(dataIconUnused)
				{
					File.Delete(filesIcons[i]);
				}
			}
		}
	}
	
	/// <summary>
	/// dataProducts must be non-empty and currentLoadPic in range. A product with no iconLink, or
	/// with an iconId outside the images folder, gets no image and goes straight to
	/// FinishLoadOneFile. Otherwise the cached file is read if present, or else the image is
	/// fetched from the web.
	/// </summary>
	public void CekGambarDlu()
	{
        string dirPath = _FileLocation+ "/images/";
		if( !Directory.Exists(dirPath) )
		{
			Directory.CreateDirectory(dirPath);
		}
		
		string fileLocation = _FileLocation+ "/images/" + dataProducts[currentLoadPic].iconId;
		if(dataProducts[currentLoadPic].iconLink != string.Empty && isInsideImageFolder(dataProducts[currentLoadPic].iconId))
		{
			if( File.Exists(fileLocation) )
			{
				StartCoroutine( DownloadImageFromMemori() );
			}
			else
			{
				StartCoroutine( DownloadImageFromWeb() );
			}
		}
		else
		{
			StartCoroutine( FinishLoadOneFile() );
		}
	}
	
	private bool isInsideImageFolder(string fileName)
	{
		if(string.IsNullOrEmpty(fileName))
		{
			return false;
		}
		try
		{
			string dirPath = Path.GetFullPath(_FileLocation + "/images/");
			string fullPath = Path.GetFullPath(_FileLocation + "/images/" + fileName);
			// GetFullPath normalizes the path. The length check rejects an iconId such as "." that
			// resolves to the folder itself, and StartsWith rejects "../x", which leaves it.
			return fullPath.Length > dirPath.Length && fullPath.StartsWith(dirPath, StringComparison.Ordinal);
		}
		catch(ArgumentException)
		{
			// Invalid path characters make GetFullPath throw ArgumentException, which counts as
			// outside the folder.
			return false;
		}
	}
	
	private IEnumerator DownloadImageFromMemori()
	{
		// When the slot already shows this link, the reload is skipped but the chain still
		// advances.
		if(judulGambar[currentLoadPic] != dataProducts[currentLoadPic].iconLink)
		{
			string imageURL = "file:///" + _FileLocation+ "/images/" + dataProducts[currentLoadPic].iconId;
			WWW www = new WWW(imageURL);
			yield return www;
					
			texDownload = www.texture;
            
			texDownload.Compress(true);
			StartCoroutine( AssignDownloadPicToListItem() );
			
			www.Dispose();
			www = null;
		}
		StartCoroutine( FinishLoadOneFile() );
	}
	
	private IEnumerator DownloadImageFromWeb()
	{
		WWW www = new WWW(_IMAGE_URL + dataProducts[currentLoadPic].iconLink );
		yield return www;

		if(www.error != null)
		{
            // FinishLoadOneFile still advances the index but does not call CekGambarDlu, so no
            // later product gets an image.
            brokenImage = true;
            StartCoroutine(FinishLoadOneFile());
		}
		else
		{
			texDownload = www.texture;
			StartCoroutine( AssignDownloadPicToListItem() );
		
			www.Dispose();
			www = null;
			
			// The PNG is written under iconId, so the next run loads this image from disk.
			StartCoroutine( ScreenshotEncodeToPNG() );
		}
	}
	
	private IEnumerator AssignDownloadPicToListItem()
	{
		yield return new WaitForEndOfFrame();
		
		if( Katalog_GameSaveLoad._StoreAppData.productList.Length > 0  && products != null)
		{
            if (currentLoadPic < Katalog_GameSaveLoad._StoreAppData.productList.Length)
            {
                try
                {
                    // Index errors are swallowed, and judulGambar is updated only if the texture
                    // was assigned.
                    products[currentLoadPic].renderer.material.mainTexture = texDownload;
                    judulGambar[currentLoadPic] = dataProducts[currentLoadPic].iconLink;
                }
                catch
                {
                    //bad code, sorry :D
                }
            }
		}
	}
	
	IEnumerator ScreenshotEncodeToPNG()
	{
		yield return new WaitForEndOfFrame();
		
		byte[] encoder = texDownload.EncodeToPNG();
		
		yield return new WaitForEndOfFrame();
		
		File.WriteAllBytes(_FileLocation+ "/images/" + dataProducts[currentLoadPic].iconId, encoder);
		
		StartCoroutine( FinishLoadOneFile() );
	}
	
	public virtual IEnumerator FinishLoadOneFile()
	{
		// In the "KatalogScene" level it enables the click for the finished slot unless a download
		// has failed. For 3 products, the index runs 0→1→2→3 and stops.
		yield return new WaitForEndOfFrame();
		
		if( dataProducts.Count > 0 )
		{
            if (Application.loadedLevelName == "KatalogScene")
            {
				if(!brokenImage)
				{
                	GetComponentInChildren<KatalogScene>().setKlikTombolLink(currentLoadPic);
				}
            }

			currentLoadPic++;
		
			if(currentLoadPic < dataProducts.Count)
			{
				if(!brokenImage)
				{
					CekGambarDlu();
				}
			}
		}
	}
	
	#region SystemFunction
	
	// Use this for initialization
	void Start () {
		_Product_Name = "001.CG_PUSH_THE_BOX_FULL";
		_FileLocation = Application.persistentDataPath;
		_FileName = "products" + _Store_Name +".txt";
	}
	
	public void doKlikTombolLink( IUIObject obj )
	{
		int index = -1;
		// "product_5" parses to 5. On failure TryParse sets index to 0.
		int.TryParse(obj.gameObject.name.Substring("product_".Length), out index);
		
		Application.OpenURL(dataProducts[index].productLink);
		
		isEnableLink = false;
		// Links stay disabled for one second, counted from the end of the frame.
		StartCoroutine(Timer(1));
	}
	private IEnumerator Timer(float seconds)
    {
		yield return new WaitForEndOfFrame();
        yield return new WaitForSeconds(seconds);
        isEnableLink = true;
    }
	#endregion
}
