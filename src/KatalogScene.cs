/*
 * Runs the same server, load and prune sequence as KatalogPrefab as a full scene, but first fades
 * the menu background out. It lists every product that is neither news nor this app's own product.
 * Each button becomes clickable only after its image has loaded: the base's FinishLoadOneFile
 * calls setKlikTombolLink, which also moves the image to z -5. State 100 counts images at z -5 to
 * tell when all are done. Until then it plays a loading animation on the rest, or marks them
 * broken once an image download has failed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class KatalogScene : Katalog_Base
{
	public static bool showKatalog = false;
	public AudioSource audioSFX;
	public GameObject scrollManager;
	
	Katalog_UIMenu uiMenu;
	private int urut = 0;
	List<UIListButton> bt_productLink = new List<UIListButton>();
	private int maxProduk = 0;
	private UIScrollList scrollList;
	private string pathCommon = "Maximize_Katalog/KatalogScene/";
	
	public override IEnumerator connectToSQL()
    {
		yield return StartCoroutine( base.connectToSQL() );
		
		if(wwwReturnSQL.error == null)
		{
			StartCoroutine( DownloadProductFile( wwwReturnSQL.text ) );
		}
		else
		{
			// On error the connection-problem label is shown and urut stays at -1, so the scene
			// stops advancing.
			if( conProblem == null )
			{
				conProblem = Instantiate(Resources.Load(pathCommon.Replace("KatalogScene/", "")+"ConnectionProblem", typeof(SpriteText))) as SpriteText;
				conProblem.name = "ConnectionProblem";
				conProblem.transform.parent = GameObject.Find("Maximize_Katalog").transform;
				conProblem.transform.localPosition = new Vector3(0, 0, -5);
				
				conProblem.Hide(false);
			}
		}
	}
	
	public override IEnumerator DownloadProductFile( string newHashCode )
	{
		yield return StartCoroutine( base.DownloadProductFile(wwwReturnSQL.text) );
		
		urut = 70;//to: start image download process
	}
	
	private void initPanelManager()
	{
		scrollList = GameObject.Find("Maximize_Katalog/ScrollManager").GetComponent<UIScrollList>();
		scrollList.ClearList(true);
		
		for(int i=0; i<Katalog_GameSaveLoad._StoreAppData.productList.Length; i++)
		{
			// The raw textField01, style prefix included, is compared with the _Product_Name set
			// in Start, and the matching product is left out.
			if(Katalog_GameSaveLoad._StoreAppData.productList[i].textField01 != _Product_Name)
			{
				if(Katalog_GameSaveLoad._StoreAppData.productList[i].productNews == false)
				{
					dataProducts.Add( Katalog_GameSaveLoad._StoreAppData.productList[i] );
					maxProduk += 1;
				}
			}
		}
		
		if(maxProduk == 0)
		{
			return;
		}
		
		for(int i=0; i<maxProduk; i++)
		{
			// No click delegate is added here; setKlikTombolLink adds it for each product after
			// its image loads.
			bt_productLink.Add( Instantiate(Resources.Load(pathCommon+"Product", typeof(UIListButton))) as UIListButton );
			bt_productLink[i].name = "product_"+i.ToString();
			
			products.Add( GameObject.Find(bt_productLink[i].name+"/_ProductImage").GetComponent<exSprite>() );
			judulGambar.Add("none");
			
			scrollList.AddItem(bt_productLink[i]);
		}
		
		scrollList.touchScroll = true;
		CekGambarDlu();
	}
	
	/// <summary>
	/// Called with currentLoadPic each time an image finishes without failure. Setting z to -5 is
	/// the marker that state 100 counts. An index that has no item is swallowed by the catch.
	/// </summary>
	public void setKlikTombolLink( int index )
	{
		try
		{
			bt_productLink[index].SetValueChangedDelegate(klikTombolLink);
			products[index].transform.localPosition = new Vector3(products[index].transform.localPosition.x, products[index].transform.localPosition.y, -5);
		}
		catch
		{
			//do nothing
		}
	}
	
	void init()
	{
		// Needs an object at "UIMenu/Controller" that carries Katalog_UIMenu, because state 50
		// calls it at once.
		uiMenu = GameObject.Find("UIMenu/Controller").GetComponent<Katalog_UIMenu>();
		// Clearing the prefab's static flag makes any KatalogPrefab hide its scroll manager while
		// this scene runs.
		KatalogPrefab.showKatalog = false;
	}
	
	void Update () {
		
		switch( urut )
		{
		case 0:
			init();
			urut = 50;
			break;
		case 50:
			// Fades out over 0.3 s. State 55 waits for backgroundBlendOutSelesai to clear
			// isAnimating.
			uiMenu.backgroundBlendOut(0.3f);
			urut = 55;
			break;
		case 55:
			if(!uiMenu.isAnimating)
			{
				urut = 60;
			}
			break;
		case 60:
			if(buildSaveStructure == true)
			{
				StartCoroutine( connectToSQL() );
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
			if(isLoadDone())
			{
				removeAllUnidentifiedData();
				buildSaveStructure = false;
				urut = 80;
			}
			break;
		case 80:
			try
			{
				initPanelManager();
			}
			catch(System.Exception e)
			{
				// The error is logged and the machine still moves to 100, so a failure while
				// building the list does not stall Update.
				Debug.LogError(e.ToString());
			}
			urut = 100;
			break;
		case 100:
                // Runs every frame. For example, with 4 products and 3 images at z -5, counter is
                // 3 and one loading animation is kept going. When all 4 are there, urut becomes
                // 110, which has no case, so polling stops. With 0 products the counts are equal
                // at once.
                int counter = 0;
			for(int i=0; i<maxProduk; i++)
			{
				try
				{
					if( products[i].transform.localPosition.z == -5 )
					{
						counter++;
					}
					else
					{
						// The path relies on the scroll list's Mover child and the "product_i"
						// names given in initPanelManager.
						StartCoroutine(playLoading(GameObject.Find("Maximize_Katalog/ScrollManager/Mover/product_"+i+"/_Loading").GetComponent<UIButtonMaxi>()));
					}
				}
				catch
				{
					//bad code, sorry
				}
			}
                if (counter == maxProduk)
                {
                   urut = 110; 
                }
                else if (brokenImage)
                {
                    urut = 120;
                }

			break;
            case 120:
                // There is no exit from 120; it marks every unloaded item again each frame.
                for (int i = 0; i < maxProduk; i++)
                {
                    try
                    {
                        if (products[i].transform.localPosition.z == -5)
                        {
                        }
                        else
                        {
                            StartCoroutine(setAsBrokenImage(GameObject.Find("Maximize_Katalog/ScrollManager/Mover/product_" + i + "/_Loading").GetComponent<UIButtonMaxi>()));
                        }
                    }
                    catch
                    {
                        //bad code, sorry :D
                    }
                }
                break;
		}
	}

    /// <summary>
    /// Waits one frame and skips destroyed or inactive items and those already animating, so the
    /// call repeated every frame does not restart the animation.
    /// </summary>
    IEnumerator playLoading(UIButtonMaxi loading)
    {
        yield return new WaitForEndOfFrame();
        if (loading)
        {
            if (loading.gameObject.active && !loading.IsAnimating())
            {
                loading.playAnimCode("main");
            }
        }
    }
    IEnumerator setAsBrokenImage(UIButtonMaxi brokenImage)
    {
        yield return new WaitForEndOfFrame();
        if (brokenImage)
        {
            if (brokenImage.gameObject.active)
            {
                // Stops on the last frame of the loading animation to show the broken state.
                brokenImage.gotoAndStop(brokenImage.getMaxFrame() - 1);
            }
        }
    }
	
	void klikTombolLink( IUIObject obj )
	{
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
