// Stands in for the GetSysLang plugin: the machine's UI culture as Unity's SystemLanguage.
using System;
using System.Globalization;
using UnityEngine;

public static class GetSysLang
{
	public static SystemLanguage GetApplicationSystemLanguage()
	{
		SystemLanguage language;
		return Enum.TryParse(CultureInfo.CurrentUICulture.EnglishName.Split(' ')[0], out language) ? language : SystemLanguage.English;
	}
}
