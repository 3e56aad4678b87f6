using UnityEngine;
using Xunit;

public class SavedProgressTests : SceneTest
{
	[Fact]
	public void QuitSavesProgress ()
	{
		GameData.AddCoins (7);
		Application.Quit ();

		PlayerPrefs.file = PlayerPrefs.file;
		Assert.Equal (GameData.GetNumCoins (), PlayerPrefs.GetInt ("numCoins"));
	}
}
