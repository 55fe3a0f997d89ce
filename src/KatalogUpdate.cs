/*
 * Does the server check, product-file download, data reload and icon pruning in the background
 * with no UI. It starts on the first frame if buildSaveStructure is set. If the request fails,
 * urut stays at -1 and nothing further happens.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class KatalogUpdate : Katalog_Base{
    private int urut = 0;
    public override IEnumerator connectToSQL()
    {
        yield return StartCoroutine(base.connectToSQL());

        if (wwwReturnSQL.error == null)
        {
            StartCoroutine(DownloadProductFile(wwwReturnSQL.text));
        }
    }
    public override IEnumerator DownloadProductFile(string newHashCode)
    {
        yield return StartCoroutine(base.DownloadProductFile(wwwReturnSQL.text));

        urut = 70;//to: start image download process
    }
    void Update()
    {
        switch (urut)
        {
            case 0:
                if (buildSaveStructure == true)
                {
                    StartCoroutine(connectToSQL());
                    urut = -1;
                }
                break;
            case 70:
                loadDataProducts();
                urut = 71;
                break;
            case 71:
                if (isLoadDone())
                {
                    removeAllUnidentifiedData();
                    buildSaveStructure = false;
                    // urut never goes back to 0, so each instance runs the update at most once.
                    urut = -1;
                }
                break;
        }
    }
}
