/*
 * Holds the game's fixed settings in one static class: version numbers and address strings, an
 * encryption salt, folders under the persistent data path, ad and leaderboard ids, achievement ids
 * in tiered groups, store product ids, currency amounts per product, store and social links, and
 * reward counts. Every field except the six at the top is static readonly, so its value is fixed
 * once the type initializes. Those six stay writable at runtime. No methods run here; the only
 * work is encoding the salt and joining the path strings during type initialization.
 */
using UnityEngine;
using System.IO;
using System.Text;

public static class Constants
{
  /// <summary>
  /// Unlike every field below, these six are not readonly, so any code can overwrite them while the
  /// game runs; until it does, they keep these initial values.
  /// </summary>
  public static string APP_URL = string.Empty;
  /// <summary>
  /// Each version number sits beside the address fields it is named with: DB_VERSION with DB_URL,
  /// and L10N_VERSION with L10N_URL and L10N_ZIP_URL.
  /// </summary>
  public static int DB_VERSION = 0;
  public static string DB_URL = string.Empty;
  public static int L10N_VERSION = 0;
  public static string L10N_URL = string.Empty;
  public static string L10N_ZIP_URL = string.Empty;

  /// <summary>
  /// The string is encoded to UTF-8 bytes once, at type initialization. readonly fixes only the
  /// array reference, so a write to any element would change the salt for every later user of it.
  /// </summary>
  public static readonly byte[] ENC_SALT = Encoding.UTF8.GetBytes("SALT_PLACEHOLDER");
  /// <summary>
  /// Path.Combine joins the persistent data folder and the subfolder name with the platform's
  /// separator; this only builds the string and does not create the folder.
  /// </summary>
  public static readonly string RES_PATH = Path.Combine(Application.persistentDataPath, "res");
  public static readonly string NOTICE_PATH = Path.Combine(Application.persistentDataPath, "notice");
  public static readonly string STAGE_PATH = Path.Combine(Application.persistentDataPath, "stage");
  /// <summary>
  /// Like RES_PATH, these three are built once from Application.persistentDataPath when the class
  /// first initializes, and they never change afterwards.
  /// </summary>
  public static readonly string MAP_PATH = Path.Combine(Application.persistentDataPath, "map");

  /// <summary>
  /// One set of ad ids serves every platform; nothing here splits them by store the way the product
  /// ids below are split.
  /// </summary>
  public static readonly string AD_APP_ID = "AD_APP_ID_PLACEHOLDER";
  public static readonly string AD_UNIT_BANNER1 = "AD_UNIT_BANNER1_PLACEHOLDER";
  public static readonly string AD_UNIT_INTERSTITIAL1 = "AD_UNIT_INTERSTITIAL1_PLACEHOLDER";
  public static readonly string AD_UNIT_INTERSTITIAL_IMAGE = "AD_UNIT_INTERSTITIAL_IMAGE_PLACEHOLDER";
  public static readonly string AD_UNIT_VIDEO1 = "AD_UNIT_VIDEO1_PLACEHOLDER";

  //총 별
  public static readonly string LEADERBOARD_TOTAL_STAR = "LEADERBOARD_TOTAL_STAR_PLACEHOLDER";

  // 7 rank 볼 옮기기
  public static readonly string ACHIEVEMENT_MY_PLAYER_NUM_5 = "ACHIEVEMENT_MY_PLAYER_NUM_5_PLACEHOLDER";
  /// <summary>
  /// Within each achievement group the number in the field name rises from one id to the next, so
  /// the lowest tier comes first: here 5, 10, 15, 25, 35 and 45.
  /// </summary>
  public static readonly string ACHIEVEMENT_MY_PLAYER_NUM_10 = "ACHIEVEMENT_MY_PLAYER_NUM_10_PLACEHOLDER";
  public static readonly string ACHIEVEMENT_MY_PLAYER_NUM_15 = "ACHIEVEMENT_MY_PLAYER_NUM_15_PLACEHOLDER";
  public static readonly string ACHIEVEMENT_MY_PLAYER_NUM_25 = "ACHIEVEMENT_MY_PLAYER_NUM_25_PLACEHOLDER";
  public static readonly string ACHIEVEMENT_MY_PLAYER_NUM_35 = "ACHIEVEMENT_MY_PLAYER_NUM_35_PLACEHOLDER";
  public static readonly string ACHIEVEMENT_MY_PLAYER_NUM_45 = "ACHIEVEMENT_MY_PLAYER_NUM_45_PLACEHOLDER";

  // 10 힌트 사용
  public static readonly string ACHIEVEMENT_HINT_USE_TIMES_5 = "ACHIEVEMENT_HINT_USE_TIMES_5_PLACEHOLDER";
  /// <summary>
  /// Ten hint tiers in all, from 5 up to 1000 in the names.
  /// </summary>
  public static readonly string ACHIEVEMENT_HINT_USE_TIMES_10 = "ACHIEVEMENT_HINT_USE_TIMES_10_PLACEHOLDER";
  public static readonly string ACHIEVEMENT_HINT_USE_TIMES_20 = "ACHIEVEMENT_HINT_USE_TIMES_20_PLACEHOLDER";
  public static readonly string ACHIEVEMENT_HINT_USE_TIMES_30 = "ACHIEVEMENT_HINT_USE_TIMES_30_PLACEHOLDER";
  public static readonly string ACHIEVEMENT_HINT_USE_TIMES_50 = "ACHIEVEMENT_HINT_USE_TIMES_50_PLACEHOLDER";
  public static readonly string ACHIEVEMENT_HINT_USE_TIMES_100 = "ACHIEVEMENT_HINT_USE_TIMES_100_PLACEHOLDER";
  public static readonly string ACHIEVEMENT_HINT_USE_TIMES_200 = "ACHIEVEMENT_HINT_USE_TIMES_200_PLACEHOLDER";
  public static readonly string ACHIEVEMENT_HINT_USE_TIMES_300 = "ACHIEVEMENT_HINT_USE_TIMES_300_PLACEHOLDER";
  public static readonly string ACHIEVEMENT_HINT_USE_TIMES_500 = "ACHIEVEMENT_HINT_USE_TIMES_500_PLACEHOLDER";
  public static readonly string ACHIEVEMENT_HINT_USE_TIMES_1000 = "ACHIEVEMENT_HINT_USE_TIMES_1000_PLACEHOLDER";

  // 13 별 모으기
  public static readonly string ACHIEVEMENT_STARS_10 = "ACHIEVEMENT_STARS_10_PLACEHOLDER";
  /// <summary>
  /// Eight star tiers, from 10 up to 3000.
  /// </summary>
  public static readonly string ACHIEVEMENT_STARS_20 = "ACHIEVEMENT_STARS_20_PLACEHOLDER";
  public static readonly string ACHIEVEMENT_STARS_50 = "ACHIEVEMENT_STARS_50_PLACEHOLDER";
  public static readonly string ACHIEVEMENT_STARS_100 = "ACHIEVEMENT_STARS_100_PLACEHOLDER";
  public static readonly string ACHIEVEMENT_STARS_300 = "ACHIEVEMENT_STARS_300_PLACEHOLDER";
  public static readonly string ACHIEVEMENT_STARS_500 = "ACHIEVEMENT_STARS_500_PLACEHOLDER";
  public static readonly string ACHIEVEMENT_STARS_1000 = "ACHIEVEMENT_STARS_1000_PLACEHOLDER";
  public static readonly string ACHIEVEMENT_STARS_3000 = "ACHIEVEMENT_STARS_3000_PLACEHOLDER";

  // 19 레벨 열기
  public static readonly string ACHIEVEMENT_OPEN_LEVEL_2 = "ACHIEVEMENT_OPEN_LEVEL_2_PLACEHOLDER";
  /// <summary>
  /// Four level ids, named 2 through 5; no id is named for level 1.
  /// </summary>
  public static readonly string ACHIEVEMENT_OPEN_LEVEL_3 = "ACHIEVEMENT_OPEN_LEVEL_3_PLACEHOLDER";
  public static readonly string ACHIEVEMENT_OPEN_LEVEL_4 = "ACHIEVEMENT_OPEN_LEVEL_4_PLACEHOLDER";
  public static readonly string ACHIEVEMENT_OPEN_LEVEL_5 = "ACHIEVEMENT_OPEN_LEVEL_5_PLACEHOLDER";

  // 23 플레이 판수 모으기
  public static readonly string ACHIEVEMENT_PLAY_GAMES_10 = "ACHIEVEMENT_PLAY_GAMES_10_PLACEHOLDER";
  /// <summary>
  /// Eight tiers from 10 to 3000, the same spread as the star group.
  /// </summary>
  public static readonly string ACHIEVEMENT_PLAY_GAMES_20 = "ACHIEVEMENT_PLAY_GAMES_20_PLACEHOLDER";
  public static readonly string ACHIEVEMENT_PLAY_GAMES_50 = "ACHIEVEMENT_PLAY_GAMES_50_PLACEHOLDER";
  public static readonly string ACHIEVEMENT_PLAY_GAMES_100 = "ACHIEVEMENT_PLAY_GAMES_100_PLACEHOLDER";
  public static readonly string ACHIEVEMENT_PLAY_GAMES_300 = "ACHIEVEMENT_PLAY_GAMES_300_PLACEHOLDER";
  public static readonly string ACHIEVEMENT_PLAY_GAMES_500 = "ACHIEVEMENT_PLAY_GAMES_500_PLACEHOLDER";
  public static readonly string ACHIEVEMENT_PLAY_GAMES_1000 = "ACHIEVEMENT_PLAY_GAMES_1000_PLACEHOLDER";
  public static readonly string ACHIEVEMENT_PLAY_GAMES_3000 = "ACHIEVEMENT_PLAY_GAMES_3000_PLACEHOLDER";

  // 30 좋아요 키우기
  public static readonly string ACHIEVEMENT_PUSH_TIMES_100 = "ACHIEVEMENT_PUSH_TIMES_100_PLACEHOLDER";
  /// <summary>
  /// Eight tiers here too, from 100 up to 50000 in the names.
  /// </summary>
  public static readonly string ACHIEVEMENT_PUSH_TIMES_200 = "ACHIEVEMENT_PUSH_TIMES_200_PLACEHOLDER";
  public static readonly string ACHIEVEMENT_PUSH_TIMES_500 = "ACHIEVEMENT_PUSH_TIMES_500_PLACEHOLDER";
  public static readonly string ACHIEVEMENT_PUSH_TIMES_1000 = "ACHIEVEMENT_PUSH_TIMES_1000_PLACEHOLDER";
  public static readonly string ACHIEVEMENT_PUSH_TIMES_5000 = "ACHIEVEMENT_PUSH_TIMES_5000_PLACEHOLDER";
  public static readonly string ACHIEVEMENT_PUSH_TIMES_10000 = "ACHIEVEMENT_PUSH_TIMES_10000_PLACEHOLDER";
  public static readonly string ACHIEVEMENT_PUSH_TIMES_30000 = "ACHIEVEMENT_PUSH_TIMES_30000_PLACEHOLDER";
  public static readonly string ACHIEVEMENT_PUSH_TIMES_50000 = "ACHIEVEMENT_PUSH_TIMES_50000_PLACEHOLDER";

  // 20 몇 일 연속 접속
  public static readonly string ACHIEVEMENT_PLAY_2_DAYS = "ACHIEVEMENT_PLAY_2_DAYS_PLACEHOLDER";
  /// <summary>
  /// Six tiers, named 2, 4, 7, 20, 50 and 100 days.
  /// </summary>
  public static readonly string ACHIEVEMENT_PLAY_4_DAYS = "ACHIEVEMENT_PLAY_4_DAYS_PLACEHOLDER";
  public static readonly string ACHIEVEMENT_PLAY_7_DAYS = "ACHIEVEMENT_PLAY_7_DAYS_PLACEHOLDER";
  public static readonly string ACHIEVEMENT_PLAY_20_DAYS = "ACHIEVEMENT_PLAY_20_DAYS_PLACEHOLDER";
  public static readonly string ACHIEVEMENT_PLAY_50_DAYS = "ACHIEVEMENT_PLAY_50_DAYS_PLACEHOLDER";
  public static readonly string ACHIEVEMENT_PLAY_100_DAYS = "ACHIEVEMENT_PLAY_100_DAYS_PLACEHOLDER";

  /// <summary>
  /// Each product comes as a triple: a neutral key such as pidNoAds, then one id for the Google
  /// store and one for the Apple store. A store-specific id can be chosen by platform while the
  /// neutral key stays the same.
  /// </summary>
  public static readonly string PID_NO_ADS = "pidNoAds";
  public static readonly string PID_NO_ADS_GOOGLE = "ps_aos_noads";
  public static readonly string PID_NO_ADS_APPLE = "ps_aos_noads";

  public static readonly string PID_CASH_001 = "pidCash001";
  public static readonly string PID_CASH_001_GOOGLE = "ps_aos_cash_001";
  public static readonly string PID_CASH_001_APPLE = "ps_aos_cash_001";

  public static readonly string PID_CASH_002 = "pidCash002";
  public static readonly string PID_CASH_002_GOOGLE = "ps_aos_cash_002";
  public static readonly string PID_CASH_002_APPLE = "ps_aos_cash_002";

  public static readonly string PID_CASH_003 = "pidCash003";
  public static readonly string PID_CASH_003_GOOGLE = "ps_aos_cash_003";
  public static readonly string PID_CASH_003_APPLE = "ps_aos_cash_003";

  public static readonly string PID_CASH_004 = "pidCash004";
  public static readonly string PID_CASH_004_GOOGLE = "ps_aos_cash_004";
  public static readonly string PID_CASH_004_APPLE = "ps_aos_cash_004";

  public static readonly string PID_CASH_005 = "pidCash005";
  public static readonly string PID_CASH_005_GOOGLE = "ps_aos_cash_005";
  public static readonly string PID_CASH_005_APPLE = "ps_aos_cash_005";

  public static readonly string PID_CASH_006 = "pidCash006";
  public static readonly string PID_CASH_006_GOOGLE = "ps_aos_cash_006";
  public static readonly string PID_CASH_006_APPLE = "ps_aos_cash_006";

  //캐쉬 재화 추가 획득 구매 상품 수량
  public static readonly int PID_CASH_001_AMT = 30;
  /// <summary>
  /// Each amount pairs with the cash product of the same number, so PID_CASH_002 goes with 66. The
  /// amounts grow faster than the product number: the sixth is 1950, which is 65 times the first's
  /// 30.
  /// </summary>
  public static readonly int PID_CASH_002_AMT = 66;
  public static readonly int PID_CASH_003_AMT = 165;
  public static readonly int PID_CASH_004_AMT = 360;
  public static readonly int PID_CASH_005_AMT = 750;
  public static readonly int PID_CASH_006_AMT = 1950;

  //평가 하기 게시물 링크
  public static readonly string REVIEW_URL_IOS = "https://itunes.apple.com/app/id0000000000";
  public static readonly string REVIEW_URL_AOS = "https://play.google.com/store/apps/details?id=com.example.blockpuzzle";

  //좋아요 하기 게시물 링크
  public static readonly string GOOD_URL_IOS_CHINA = "http://weibo.com/examplestudio";
  /// <summary>
  /// Three links for one action: the China iOS link stands apart, while the general iOS link and
  /// the Android link hold the same string.
  /// </summary>
  public static readonly string GOOD_URL_IOS = "https://www.facebook.com/examplestudio/?fref=ts&ref=br_tf";
  public static readonly string GOOD_URL_ANDROID = "https://www.facebook.com/examplestudio/?fref=ts&ref=br_tf";

  // 타이틀 공짜 뽑기 보상 
  public static readonly int REWARD_COUNT_TITLE = 1;
  // 상점 공짜 뽑기 보상
  public static readonly int REWARD_COUNT_SHOP = 1;
  // 출석 보상
  public static readonly int REWARD_COUNT_ATTENDANCE = 5;
}
