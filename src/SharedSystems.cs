/*
 * Enumerates the shared subsystems as integer values counted up from zero, with MAX_SYSTEMS placed
 * last so its value equals the number of entries before it.
 */
using UnityEngine;

public class SharedSystems
{
    public enum Systems
    {
        KANGA,
        OS_MESSAGES,
        HTTP_REQUEST,
        HTTP_RESPONSE,
        HTTP_PRETTY_RESPONSE,
        SERVER_OBJECT,
        SERVER_CACHE,
        ANALYTICS,
        UA_ANALYTICS,
        AUDIO,
        SCREEN_MANAGER,
        POPUP_MANAGER,
        DRAG_AND_DROP,
        QUEST,
        UIIMAGE_PICKER,
        CAMERA_FEED,
        CORE,
        WEB_IMAGE,
        FACEBOOK_HELPER,
        MARKET,
        ADS,
        GDPR,
        TEXT_MANAGER,
        UPGRADES_SERVER,
        APPS_FLYER,
        DEBUG_UTILS,
        MENU_MEDIATOR,
        NOTIFICATIONS,
        SAVE_DATA,
        EVERYPLAY,
        CROSS_PROMOTION,
        GAME_SETTINGS,
        MUTATION_HISTORY,
        SPECIAL_OFFER,
        XPSYSTEM,
        ECONOMY,
        THEME_MANAGER,
        NETWORK_MANAGER,
        /// <summary>
        /// Add new systems above this entry: with KANGA at 0 through NETWORK_MANAGER at 37,
        /// MAX_SYSTEMS is 38, which matches the count of systems only while it stays last.
        /// </summary>
        MAX_SYSTEMS

    }
}
