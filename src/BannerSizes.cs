/*
 * Lists the two banner size choices: Banner and SmartBanner.
 */
using UnityEngine;

public enum BannerSizes {
	Banner,
	SmartBanner
};
