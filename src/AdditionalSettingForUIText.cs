/*
 * Serializable pairing of a Languages value with a replacement Font, with no size setting.
 */
using System;
using UnityEngine;

[Serializable]
public class AdditionalSettingForUIText
{
	public Languages Language;

	public Font FontFile;
}
