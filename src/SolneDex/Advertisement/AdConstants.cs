/*
 * Enums for ad settings: Vungle orientation and gender, ad kind, and native ad layout.
 */
namespace SolneDex.Advertisement {

public enum AN_VungleAdOrientation
{
	AutoRotate,
	MatchVideo,
}

public enum VungleGender
{
	/// <summary>
	/// None is -1, so Male is 0 and the default value of this enum is Male.
	/// </summary>
	None = -1,
	Male = 0,
	Female = 1
}

public enum AdsType
{
    None,
	Banner,
	Interstitial,
	CustomBanner,
}

public enum AdsNativeType
{
	SQUARE,
	SQUARE_ROTATION,
	LONG,
	LONG_ROTATION,
}

}
