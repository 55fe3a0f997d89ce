/*
 * Runs a frame-by-frame state machine in urut. Once showKatalog is set, it can refresh the product
 * file from the server, reload the saved catalog, and then fill a scroll list with one button for
 * each product marked as news. The base class does the network, file and image work; this class
 * only puts those steps in order and builds the list items. connectToSQL leads into
 * DownloadProductFile, which sets urut to 70. Update then loads the data, prunes unused icons and
 * reaches 80 to build the panel, and CekGambarDlu starts the image loading.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class KatalogPrefab : Katalog_Base
{
	/// <summary>
	/// Static, so it is shared by every instance; states 50 and 100 read it every frame to show or
	/// hide scrollManager.
	/// </summary>
	public static bool showKatalog = false;
	public AudioSource audioSFX;
	public GameObject scrollManager;
	public Camera camera;
	public UIButtonMaxi blockInput;
	public TextAsset boldTextAsset;
	public Material boldMaterial;
	public static bool newNotification;
	
	Katalog_UIMenu uiMenu;
	/// <summary>
	/// States: 0 init, 50 waits to be shown, 60 decides whether to contact the server, -1 waits on
	/// a coroutine, 70/71 load, 80 build, 90 place the input blocker, 100 idle.
	/// </summary>
	private int urut = 0;
	/// <summary>
	/// These lists, bt_productLink, and the base's dataProducts, products and judulGambar are all
	/// filled in step, so index i always refers to the same product.
	/// </summary>
	List<SpriteText> tx_textField01 = new List<SpriteText>();
    List<SpriteText> tx_textField02 = new List<SpriteText>();
    List<SpriteText> tx_textField03 = new List<SpriteText>();
    List<UIListButton> bt_productLink = new List<UIListButton>();
	private int maxProduk = 0;
	private UIScrollList scrollList;
	/// <summary>
	/// The connection-problem prefab sits one folder above this path, which is why the last segment
	/// is stripped when loading it.
	/// </summary>
	private string pathCommon = "Maximize_Katalog/KatalogPrefab/";
	
	public override IEnumerator connectToSQL()
    {
		// Waits for the base request to finish, so wwwReturnSQL is complete before its error is
		// read.
		yield return StartCoroutine( base.connectToSQL() );
		
		if(wwwReturnSQL.error == null)
		{
			StartCoroutine( DownloadProductFile( wwwReturnSQL.text ) );
		}
		else
		{
			// conProblem is static and shared by all catalog classes, so it is created only once.
			// On error urut stays at -1, and the state machine stops here.
			if( conProblem == null )
			{
				conProblem = Instantiate(Resources.Load(pathCommon.Replace("KatalogPrefab/", "")+"ConnectionProblem", typeof(SpriteText))) as SpriteText;
				conProblem.name = "ConnectionProblem";			
				conProblem.transform.localScale = new Vector3(0.75f, 0.75f, 1);
				conProblem.transform.parent = GameObject.Find("Maximize_Katalog").transform;
				conProblem.transform.localPosition = new Vector3(0, -30, -5);
			}
		}
	}
	
	public override IEnumerator DownloadProductFile( string newHashCode )
	{
		yield return StartCoroutine( base.DownloadProductFile(wwwReturnSQL.text) );
		
		// Update resumes at state 70 only after the base has written the file and set
		// buildSaveStructure to true.
		urut = 70;//to: start image download process
	}
	
	/// <summary>
	/// Runs once, from state 80. It copies the news products into dataProducts, creates one list
	/// button for each, fills its three text fields, adds an image slot and a placeholder title,
	/// and then starts loading images at currentLoadPic.
	/// </summary>
	private void initPanelManager()
	{
		scrollList = GameObject.Find("Maximize_Katalog/ScrollManager").GetComponent<UIScrollList>();
		scrollList.ClearList(true);
		
		for(int i=0; i<Katalog_GameSaveLoad._StoreAppData.productList.Length; i++)
		{
			if(Katalog_GameSaveLoad._StoreAppData.productList[i].productNews == true)
			{
				dataProducts.Add( Katalog_GameSaveLoad._StoreAppData.productList[i] );
                maxProduk += 1;
			}
		}
		
		// Returning before CekGambarDlu matters, because CekGambarDlu indexes
		// dataProducts[currentLoadPic] and needs at least one product.
		if(maxProduk == 0)
		{
			return;
		}
		
		for(int i=0; i<maxProduk; i++)
		{
            //add product object from prefab
			bt_productLink.Add( Instantiate(Resources.Load(pathCommon+"Product", typeof(UIListButton))) as UIListButton );
			// The unique name lets GameObject.Find reach this item's children. doKlikTombolLink
			// also parses the index back from it, so "product_3" maps to dataProducts[3].
			bt_productLink[i].name = "product_"+i.ToString();
            bt_productLink[i].SetValueChangedDelegate(klikTombolLink);
			tx_textField01.Add( GameObject.Find(bt_productLink[i].name+"/_TextField01").GetComponent<SpriteText>() );
            // Each field starts with a two-character style prefix, "R|" or "B|". Substring(2)
            // strips it, so "B|Sale" shows "Sale" in the bold font. Every field must therefore be
            // at least two characters long.
            tx_textField01[i].Text = dataProducts[i].textField01.Substring("R|".Length);
            if (dataProducts[i].textField01.Substring(0, "R|".Length) == "B|")
            {
                tx_textField01[i].SetFont(boldTextAsset, boldMaterial);
            }
			tx_textField02.Add( GameObject.Find(bt_productLink[i].name+"/_TextField02").GetComponent<SpriteText>() );
            tx_textField02[i].Text = dataProducts[i].textField02.Substring("R|".Length);
            if (dataProducts[i].textField02.Substring(0, "R|".Length) == "B|")
            {
                tx_textField02[i].SetFont(boldTextAsset, boldMaterial);
            }
			tx_textField03.Add( GameObject.Find(bt_productLink[i].name+"/_TextField03").GetComponent<SpriteText>() );
            tx_textField03[i].Text = dataProducts[i].textField03.Substring("R|".Length);
            if (dataProducts[i].textField03.Substring(0, "R|".Length) == "B|")
            {
                tx_textField03[i].SetFont(boldTextAsset, boldMaterial);
            }
            // When the second line has text, the three lines are spread apart: the first moves up
            // 5, the second down 8.5 and the third down 6. Otherwise the prefab positions are
            // kept.
            if (tx_textField02[i].Text != string.Empty)
            {
                tx_textField01[i].transform.localPosition = new Vector3(tx_textField01[i].transform.localPosition.x, tx_textField01[i].transform.localPosition.y + 5, tx_textField01[i].transform.localPosition.z);
                tx_textField02[i].transform.localPosition = new Vector3(tx_textField02[i].transform.localPosition.x, tx_textField02[i].transform.localPosition.y - 8.5f, tx_textField02[i].transform.localPosition.z);
                tx_textField03[i].transform.localPosition = new Vector3(tx_textField03[i].transform.localPosition.x, tx_textField03[i].transform.localPosition.y - 6, tx_textField03[i].transform.localPosition.z);
            }
			products.Add( GameObject.Find(bt_productLink[i].name+"/_ProductImage").GetComponent<exSprite>() );
			// judulGambar records the iconLink last shown in each slot. "none" means nothing is
			// loaded yet, so DownloadImageFromMemori sees any other link as different.
			judulGambar.Add("none");
			
			scrollList.AddItem(bt_productLink[i]);
		}

        // Images load one at a time; FinishLoadOneFile advances currentLoadPic and calls this
        // again.
        CekGambarDlu();
    }
    void init()
    {
    }
	
	void Update () {
        switch (urut)
        {
            case 0:
                init();
                urut = 50;
                break;
            case 60:
                // buildSaveStructure starts true, so the first display contacts the server. After
                // a successful load it is false, so later passes go straight to building the list.
                if (buildSaveStructure == true)
                {
                    StartCoroutine(connectToSQL());
                    // -1 has no case, so the machine stays parked until DownloadProductFile sets
                    // 70.
                    urut = -1;
                }
                else
                {
                    urut = 80;
                }
                break;
            case 70:
                loadDataProducts();
                urut = 71;
                break;
            case 71:
                // Katalog_GameSaveLoad.Load is synchronous and clears isLoading in finally, so
                // this check normally passes the first time.
                if (isLoadDone())
                {
                    removeAllUnidentifiedData();
                    buildSaveStructure = false;
                    urut = 80;
                }
                break;
            case 80:
                initPanelManager();
                scrollList.ScrollListTo(0.8f);
                urut = 90;
                break;
            case 90:
                //tambah blocker input
                blockInput.GetComponent<BoxCollider>().size = new Vector3(scrollList.viewableArea.x, 100, 0);
                blockInput.transform.localPosition = new Vector3(0, -80, -5);
                urut = 100;
                break;
        }

        // States 50 and 100 both poll showKatalog every frame. Only state 50 moves on, to 60, so
        // nothing is downloaded until the catalog is first shown.
        if (urut == 50 || urut == 100)
        {
            if (showKatalog)
            {
                if (scrollManager.active == false)
                {
                    scrollManager.SetActiveRecursively(true);
                    // scrollList is null until state 80 builds it, so the scroll position is reset
                    // only after that.
                    if (scrollList)
                    {
                        scrollList.ScrollListTo(0.66f);
                    }
                }

                if (urut == 50)
                {
                    urut = 60;
                }
            }
            else
            {
                if (scrollManager.active == true)
                {
                    scrollManager.SetActiveRecursively(false);
                }
            }
        }


    }
	
	void klikTombolLink( IUIObject obj )
	{
		// Clicks are ignored before state 60 and during the one-second lock that doKlikTombolLink
		// sets after opening a link, so a link is not opened twice in a row.
		if( urut >= 60 && isEnableLink )
		{
			if( SaveValue.Instance.SOUND)
			{
				audioSFX.Play();
			}
			
			doKlikTombolLink(obj);
		}
	}
}
