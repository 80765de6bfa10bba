// The achievement ids that the games service gives this game; each id is its constant's own name.

namespace VelreVel
{
    /// <summary>
    /// A static class holding only const strings, used as GPGSIds.name. Because they are const,
    /// each value is copied into the code that uses it, so a changed value reaches another assembly
    /// only when that assembly is rebuilt. The constants are sorted by name as text, not by the
    /// size of the numbers in it.
    /// </summary>
    public static class GPGSIds
    {
        /// <summary>
        /// Text order puts the 11_20 id and its _1 and _2 variants before 4_10. The suffixed
        /// constants are distinct strings with their own values, not aliases of the first.
        /// </summary>
        public const string achievement_bad_guys_11_20_bashing_this_winner = "achievement_bad_guys_11_20_bashing_this_winner";
        public const string achievement_bad_guys_11_20_bashing_this_winner_1 = "achievement_bad_guys_11_20_bashing_this_winner_1";
        public const string achievement_bad_guys_11_20_bashing_this_winner_2 = "achievement_bad_guys_11_20_bashing_this_winner_2";
        public const string achievement_bad_guys_4_10_bashing_this_winner = "achievement_bad_guys_4_10_bashing_this_winner";
        /// <summary>
        /// These repeat three ranges of the plain headshot ids below (101_120, 11_50 and 51_100)
        /// but hold different values, so no id in this set equals one in that set.
        /// </summary>
        public const string achievement_cant_catch_me_number_of_headshots_101_120 = "achievement_cant_catch_me_number_of_headshots_101_120";
        public const string achievement_cant_catch_me_number_of_headshots_11_50 = "achievement_cant_catch_me_number_of_headshots_11_50";
        public const string achievement_cant_catch_me_number_of_headshots_5_10 = "achievement_cant_catch_me_number_of_headshots_5_10";
        public const string achievement_cant_catch_me_number_of_headshots_51_100 = "achievement_cant_catch_me_number_of_headshots_51_100";
        /// <summary>
        /// Same layout as the bad-guys set: 11_20 with its _1 and _2 variants, then 4_10.
        /// </summary>
        public const string achievement_killed_11_20_hostages = "achievement_killed_11_20_hostages";
        public const string achievement_killed_11_20_hostages_1 = "achievement_killed_11_20_hostages_1";
        public const string achievement_killed_11_20_hostages_2 = "achievement_killed_11_20_hostages_2";
        public const string achievement_killed_4_10_hostages = "achievement_killed_4_10_hostages";
        /// <summary>
        /// By text order 101 comes first and 5_20 comes after 21_50, so the lowest range is third
        /// here.
        /// </summary>
        public const string achievement_logged_in_total_101 = "achievement_logged_in_total_101";
        public const string achievement_logged_in_total_21_50 = "achievement_logged_in_total_21_50";
        public const string achievement_logged_in_total_5_20 = "achievement_logged_in_total_5_20";
        public const string achievement_logged_in_total_51_100 = "achievement_logged_in_total_51_100";
        /// <summary>
        /// Eight ids whose ranges overlap, for example 101_120 with 101_250, or 11_50 with 20_100.
        /// Each is its own string, so code must name the exact constant it means.
        /// </summary>
        public const string achievement_number_of_headshots_101_120 = "achievement_number_of_headshots_101_120";
        public const string achievement_number_of_headshots_101_250 = "achievement_number_of_headshots_101_250";
        public const string achievement_number_of_headshots_11_50 = "achievement_number_of_headshots_11_50";
        public const string achievement_number_of_headshots_121_200 = "achievement_number_of_headshots_121_200";
        public const string achievement_number_of_headshots_20_100 = "achievement_number_of_headshots_20_100";
        public const string achievement_number_of_headshots_251_500 = "achievement_number_of_headshots_251_500";
        public const string achievement_number_of_headshots_501 = "achievement_number_of_headshots_501";
        public const string achievement_number_of_headshots_51_100 = "achievement_number_of_headshots_51_100";
        /// <summary>
        /// Twelve ids: four ranges, each with an agents, cop and rouge ending. Rows go by range as
        /// text (1001_2500, 2501_5000, 5001, 501_1000), and by ending within a range.
        /// </summary>
        public const string achievement_number_of_people_killed_1001_2500_agents = "achievement_number_of_people_killed_1001_2500_agents";
        public const string achievement_number_of_people_killed_1001_2500_cop = "achievement_number_of_people_killed_1001_2500_cop";
        public const string achievement_number_of_people_killed_1001_2500_rouge = "achievement_number_of_people_killed_1001_2500_rouge";
        public const string achievement_number_of_people_killed_2501_5000_agents = "achievement_number_of_people_killed_2501_5000_agents";
        public const string achievement_number_of_people_killed_2501_5000_cop = "achievement_number_of_people_killed_2501_5000_cop";
        public const string achievement_number_of_people_killed_2501_5000_rouge = "achievement_number_of_people_killed_2501_5000_rouge";
        public const string achievement_number_of_people_killed_5001_agents = "achievement_number_of_people_killed_5001_agents";
        public const string achievement_number_of_people_killed_5001_cop = "achievement_number_of_people_killed_5001_cop";
        public const string achievement_number_of_people_killed_5001_rouge = "achievement_number_of_people_killed_5001_rouge";
        public const string achievement_number_of_people_killed_501_1000_agents = "achievement_number_of_people_killed_501_1000_agents";
        public const string achievement_number_of_people_killed_501_1000_cop = "achievement_number_of_people_killed_501_1000_cop";
        public const string achievement_number_of_people_killed_501_1000_rouge = "achievement_number_of_people_killed_501_1000_rouge";
        /// <summary>
        /// Mirrors the killed-hostages set, with saved in place of killed. The values differ, so an
        /// id from one set never equals one from the other.
        /// </summary>
        public const string achievement_saved_11_20_hostages = "achievement_saved_11_20_hostages";
        public const string achievement_saved_11_20_hostages_1 = "achievement_saved_11_20_hostages_1";
        public const string achievement_saved_11_20_hostages_2 = "achievement_saved_11_20_hostages_2";
        public const string achievement_saved_4_10_hostages = "achievement_saved_4_10_hostages";
        /// <summary>
        /// Ordered 16_30, 31_50, 51, 7_15, so text order puts the smallest range last.
        /// </summary>
        public const string achievement_success_boss_objective_16_30 = "achievement_success_boss_objective_16_30";
        public const string achievement_success_boss_objective_31_50 = "achievement_success_boss_objective_31_50";
        public const string achievement_success_boss_objective_51 = "achievement_success_boss_objective_51";
        public const string achievement_success_boss_objective_7_15 = "achievement_success_boss_objective_7_15";
        /// <summary>
        /// The single-number 1001 id comes first and 50_250 third, again by text order.
        /// </summary>
        public const string achievement_success_primary_objective_total_1001 = "achievement_success_primary_objective_total_1001";
        public const string achievement_success_primary_objective_total_251_500 = "achievement_success_primary_objective_total_251_500";
        public const string achievement_success_primary_objective_total_50_250 = "achievement_success_primary_objective_total_50_250";
        public const string achievement_success_primary_objective_total_501_1000 = "achievement_success_primary_objective_total_501_1000";
        /// <summary>
        /// Text order gives 100_001_200_000, 15_000_50_000, 200_000_1, 50_001_100_000. Each name
        /// must be read whole, since its underscores also split the digits.
        /// </summary>
        public const string achievement_total_coins_spent_100_001_200_000 = "achievement_total_coins_spent_100_001_200_000";
        public const string achievement_total_coins_spent_15_000_50_000 = "achievement_total_coins_spent_15_000_50_000";
        public const string achievement_total_coins_spent_200_000_1 = "achievement_total_coins_spent_200_000_1";
        public const string achievement_total_coins_spent_50_001_100_000 = "achievement_total_coins_spent_50_001_100_000";
        /// <summary>
        /// The 150_500 id sorts second and the 2001_1 id third.
        /// </summary>
        public const string achievement_total_diamonds_spent_1001_2000 = "achievement_total_diamonds_spent_1001_2000";
        public const string achievement_total_diamonds_spent_150_500 = "achievement_total_diamonds_spent_150_500";
        public const string achievement_total_diamonds_spent_2001_1 = "achievement_total_diamonds_spent_2001_1";
        public const string achievement_total_diamonds_spent_501_1000 = "achievement_total_diamonds_spent_501_1000";
        /// <summary>
        /// These are the same four ranges the people-killed set uses for each ending, but without
        /// an ending. Those twelve ids and these four are separate strings.
        /// </summary>
        public const string achievement_total_people_killed_1001_2500 = "achievement_total_people_killed_1001_2500";
        public const string achievement_total_people_killed_2501_5000 = "achievement_total_people_killed_2501_5000";
        public const string achievement_total_people_killed_5001 = "achievement_total_people_killed_5001";
        public const string achievement_total_people_killed_501_1000 = "achievement_total_people_killed_501_1000";
        /// <summary>
        /// Text order gives 11_25, 26_50, 5, 6_10, so the single-number id is third.
        /// </summary>
        public const string achievement_used_11_25_throwables_in_level = "achievement_used_11_25_throwables_in_level";
        public const string achievement_used_26_50_throwables_in_level = "achievement_used_26_50_throwables_in_level";
        public const string achievement_used_5_throwables_in_level = "achievement_used_5_throwables_in_level";
        public const string achievement_used_6_10_throwables_in_level = "achievement_used_6_10_throwables_in_level";
        /// <summary>
        /// The four power-up sets from here down share one pattern of ranges: 10_50, 101_150, 151,
        /// 51_100, in that text order.
        /// </summary>
        public const string achievement_used_precision_10_50_times = "achievement_used_precision_10_50_times";
        public const string achievement_used_precision_101_150_times = "achievement_used_precision_101_150_times";
        public const string achievement_used_precision_151_times = "achievement_used_precision_151_times";
        public const string achievement_used_precision_51_100_times = "achievement_used_precision_51_100_times";
        /// <summary>
        /// Same ranges and order as the precision set; only the power-up word in the name and value
        /// differs.
        /// </summary>
        public const string achievement_used_reload_10_50_times = "achievement_used_reload_10_50_times";
        public const string achievement_used_reload_101_150_times = "achievement_used_reload_101_150_times";
        public const string achievement_used_reload_151_times = "achievement_used_reload_151_times";
        public const string achievement_used_reload_51_100_times = "achievement_used_reload_51_100_times";
        public const string achievement_used_slowtime_10_50_times = "achievement_used_slowtime_10_50_times";
        public const string achievement_used_slowtime_101_150_times = "achievement_used_slowtime_101_150_times";
        public const string achievement_used_slowtime_151_times = "achievement_used_slowtime_151_times";
        public const string achievement_used_slowtime_51_100_times = "achievement_used_slowtime_51_100_times";
        /// <summary>
        /// Last of the four power-up sets. The class holds no list or lookup of its ids, so each id
        /// is reached only through its constant's name.
        /// </summary>
        public const string achievement_used_target_10_50_times = "achievement_used_target_10_50_times";
        public const string achievement_used_target_101_150_times = "achievement_used_target_101_150_times";
        public const string achievement_used_target_151_times = "achievement_used_target_151_times";
        public const string achievement_used_target_51_100_times = "achievement_used_target_51_100_times";
    }
}
