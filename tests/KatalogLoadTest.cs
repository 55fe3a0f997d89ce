/*
 * Checks that Katalog_GameSaveLoad.Load parses a products XML file in
 * Application.persistentDataPath into _StoreAppData.productList and clears isLoading when it ends.
 * The second case supplies an HTML page instead. The parse then fails with an
 * InvalidOperationException, which is written to Dunia.log as an "Error: " line, _StoreAppData
 * stays null and isLoading still ends false.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class KatalogLoadTest {

	[Fact]
	public void Load_reads_every_product_of_the_file() {
		Dunia.mulai();
		// The first product fills all three text fields and is marked as news. The second leaves
		// out textField02, textField03 and productDate, so missing elements must not break the
		// list.
		File.WriteAllText(Application.persistentDataPath + "/productsPlayStore.txt",
			"<StoreApp><productList>" +
			"<product><textField01>B|News title</textField01><textField02>R|</textField02><textField03>R|line</textField03>" +
			"<productNews>true</productNews><productDate>2026-12-01</productDate><productLink>http://n.example/1</productLink>" +
			"<iconId>n1.png</iconId><iconLink>n1.png</iconLink></product>" +
			"<product><textField01>R|Other game</textField01><productNews>false</productNews>" +
			"<productLink>http://g.example/2</productLink><iconId>g2.png</iconId><iconLink>g2.png</iconLink></product>" +
			"</productList></StoreApp>");

		Katalog_GameSaveLoad.Load("productsPlayStore.txt");

		Katalog_SaveStructure.StoreApp.product[] list = Katalog_GameSaveLoad._StoreAppData.productList;
		Assert.Equal(2, list.Length);
		Assert.Equal(new[] { "B|News title", "R|Other game" }, list.Select(p => p.textField01));
		Assert.Equal(new[] { true, false }, list.Select(p => p.productNews));
		Assert.Equal("2026-12-01", list[0].productDate);
		Assert.Equal("http://g.example/2", list[1].productLink);
		Assert.Equal("g2.png", list[1].iconId);
		Assert.False(Katalog_GameSaveLoad.isLoading);
	}

	[Fact]
	public void A_file_that_is_not_the_products_xml_is_logged_and_loading_ends() {
		Dunia.mulai();
		File.WriteAllText(Application.persistentDataPath + "/productsPlayStore.txt", "<!DOCTYPE x><html>not found</html>");

		Katalog_GameSaveLoad.Load("productsPlayStore.txt");

		Assert.False(Katalog_GameSaveLoad.isLoading);
		Assert.Null(Katalog_GameSaveLoad._StoreAppData);
		Assert.Contains(Dunia.log, l => l.StartsWith("Error: System.InvalidOperationException"));
	}
}
