/*
 * Declares enums for ad orientation, user metadata (gender, marital status, education level),
 * in-app purchase engagement and zone type, each numbered from zero so values can be cast to and
 * from int.
 */
using System;


namespace AdColony
{
	public enum AdOrientationType
	{
		AdColonyOrientationPortrait = 0,
		/// <summary>
		/// Implicitly 1, so All follows as 2.
		/// </summary>
		AdColonyOrientationLandscape		,
		AdColonyOrientationAll
	};

	public enum AdMetadataGenderType
	{
		Unknown	= 0,
		Male	= 1,
		Female	= 2
	};

	public enum AdMetadataMaritalStatusType
	{
		Unknown	= 0,
		Single	= 1,
		Married	= 2
	};

	public enum AdMetadataEducationLevelType
	{
		Unknown			= 0,
		GradeSchool		= 1,
		SomeHighSchool	= 2,
		HighSchool		= 3,
		SomeCollege		= 4,
		AssociateDegree	= 5,
		BachelorDegree	= 6,
		GraduateDegree	= 7
	};

	public enum AdsIAPEngagementType
	{
		AdColonyIAPEngagementEndCard	= 0,
		AdColonyIAPEngagementOverlay	= 1
	};


	public enum AdZoneType
	{
		AdColonyZoneTypeInterstitial	= 0,
		AdColonyZoneTypeBanner			= 1,
		AdColonyZoneTypeNative			= 2
	};
}
