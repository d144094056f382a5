/*
 * For each language, loads its texts and checks that every LocalizationID has a text other than
 * its own name. It then checks that the welcome text differs across five languages. English is set
 * again at the end, so later code sees English texts.
 */
using System;
using System.Collections.Generic;
using Xunit;

public class TextTests
{
	[Fact]
	public void EveryLanguageGivesItsOwnTextForEveryId()
	{
		LocalizationManager texts = LocalizationManager.Instance;
		Dictionary<LocalizationManager.Language, string> welcome = new Dictionary<LocalizationManager.Language, string>();
		foreach (LocalizationManager.Language language in Enum.GetValues(typeof(LocalizationManager.Language)))
		{
			// An unknown ID in the file throws out of SetLanguage.
			texts.SetLanguage(language);
			foreach (LocalizationID id in Enum.GetValues(typeof(LocalizationID)))
				Assert.NotEqual(id.ToString(), texts.GetString(id));
			welcome[language] = texts.GetString(LocalizationID.LANG_WELCOME);
		}
		Assert.Equal(5, new HashSet<string>(welcome.Values).Count);
		texts.SetLanguage(LocalizationManager.Language.English);
	}
}
