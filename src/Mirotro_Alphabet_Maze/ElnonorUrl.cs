/*
 * Holds constant service addresses and a game code for promotion content, top scores, score
 * submission, country flags and ad visibility. The entries that end in "=" need a query value
 * appended to complete the request.
 */
using UnityEngine;



public class ElnonorUrl {
    
    public const string ELNONOR_BASE_ADS_IMAGE_URL = "http://www.promo-content.example/app_content_v4/promotion/appsdialog/LargeAdsPromo/";
    public const string ELNONOR_PROMO_XML_URL = "http://www.promo-content.example/app_content_v4/promotion/appsdialog/LargeAdsPromo/getPromoDetails.xml";
    public const string GAME_CODE = "ButtonsAndScissor_U";
    public const string ELNONOR_TOP_TEN_SCORER = "http://www.score-service.example/score/TopTenScore.aspx?mode=1&ecount=10&order=desc&Gamecode=";
    public const string ELNONOR_URL_FLAG = "http://www.score-service.example/CountryFlag/Getflag.aspx?country=";
    public const string ELNONOR_SUBMIT_SCORE_LINK = "http://www.score-service.example/score/TopTenScore.aspx?mode=1&ecount=10&order=desc&Gamecode=";
    public const string ELNONOR_URL_CHECK_STATUS_OF_APP = "http://www.score-service.example/adsserver/get_ads_visibility_status.php?urlversion=1&p=";
    
}
