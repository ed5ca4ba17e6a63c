/*
 * Serializable per-language override that pairs a Languages value with a font size and a font
 * file.
 */
using System;
using UnityEngine;

[Serializable]
public class AdditionalSettingForLanguage
{
	public Languages Language;

	public int FontSize;

	public Font FontFile;
}
