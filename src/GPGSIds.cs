#if UNITY_ANDROID
public static class GPGSIds
{
    public const string achievement_completed_day_2 = "YOUR_ACHIEVEMENT_ID_DAY_2";
    public const string achievement_completed_day_3 = "YOUR_ACHIEVEMENT_ID_DAY_3";
    public const string achievement_completed_day_4 = "YOUR_ACHIEVEMENT_ID_DAY_4";
    public const string achievement_completed_day_5 = "YOUR_ACHIEVEMENT_ID_DAY_5";
    public const string achievement_completed_day_1 = "YOUR_ACHIEVEMENT_ID_DAY_1";
}
#endif
