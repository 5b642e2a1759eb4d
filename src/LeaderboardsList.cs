public class AchievementsList
{
	public static string check_About_screen = "ACHIEVEMENT_ID_01"; //True or False
	public static string complete_first_3_sectors_on_Normal_mode = "ACHIEVEMENT_ID_02"; // 0 - 3
	public static string complete_first_5_sectors_on_Hard_mode = "ACHIEVEMENT_ID_03"; // 0 - 5
	public static string complete_first_7_sectors_on_Insane_mode = "ACHIEVEMENT_ID_04"; // 0 - 7
	public static string collect_3_stars_in_5_sectors_on_Normal_mode = "ACHIEVEMENT_ID_05"; // 0 - 5
	public static string collect_3_stars_in_7_sectors_on_Hard_mode = "ACHIEVEMENT_ID_06"; // 0 - 7
	public static string collect_3_stars_in_10_sectors_on_Insane_mode = "ACHIEVEMENT_ID_07"; // 0 - 10
	public static string get_killed_50x_by_spike_trap = "ACHIEVEMENT_ID_08"; // 0 - 50
	public static string get_killed_50x_by_jumping_to_lava = "ACHIEVEMENT_ID_09"; // 0 - 50
	public static string complete_sector_10_on_Normal_mode = "ACHIEVEMENT_ID_10"; // True or False
	public static string complete_sector_12_on_Hard_mode = "ACHIEVEMENT_ID_11"; // True or False
	public static string complete_sector_14_on_Insane_mode = "ACHIEVEMENT_ID_12"; // True or False
	public static string complete_sector_04_with_only_one_star = "ACHIEVEMENT_ID_13"; // True or False
	public static string complete_sector_08_with_only_one_star = "ACHIEVEMENT_ID_14"; // True or False
	public static string complete_sector_12_with_only_one_star = "ACHIEVEMENT_ID_15"; // True or False
	public static string complete_sector_17_with_only_one_star = "ACHIEVEMENT_ID_16"; // True or False 
	public static string complete_sector_05_without_stars = "ACHIEVEMENT_ID_17"; // True or False
	public static string complete_sector_09_without_stars = "ACHIEVEMENT_ID_18"; // True or False
	public static string complete_sector_13_without_stars = "ACHIEVEMENT_ID_19"; // True or False
	public static string complete_sector_16_without_stars = "ACHIEVEMENT_ID_20"; // True or False
	public static string complete_sector_06_with_two_stars = "ACHIEVEMENT_ID_21"; // True or False
	public static string complete_sector_10_with_two_stars = "ACHIEVEMENT_ID_22"; // True or False
	public static string complete_sector_15_with_two_stars = "ACHIEVEMENT_ID_23"; // True or False
	public static string collect_all_stars_in_sector_07 = "ACHIEVEMENT_ID_24"; // True or False
	public static string collect_all_stars_in_sector_11 = "ACHIEVEMENT_ID_25"; // True or False
	public static string collect_all_stars_in_sector_14 = "ACHIEVEMENT_ID_26"; // True or False
	public static string collect_all_stars_in_sector_18 = "ACHIEVEMENT_ID_27"; // True or False
	public static string complete_10_sectors_on_Normal_mode = "ACHIEVEMENT_ID_28"; // 0 - 10
	public static string complete_10_sectors_on_hard_mode = "ACHIEVEMENT_ID_29"; // 0 - 10
	public static string complete_10_sectors_on_insane_mode = "ACHIEVEMENT_ID_30"; // 0 - 10
	public static string collect_all_stars_in_18_sectors_on_insane_mode = "ACHIEVEMENT_ID_31"; // 0 - 18
}

public class LeaderboardsList
{
	public static string master_of_traps = "LEADERBOARD_ID_01";
}
