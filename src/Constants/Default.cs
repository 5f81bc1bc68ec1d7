/*
 * Holds game-wide tuning values as compile-time constants, such as starting currency, costs,
 * reward and score multipliers, and camera placement, plus a few mutable static settings. Only the
 * control type setting notifies listeners: assigning it stores the value, then raises
 * ControlTypeChanged with it.
 */
using UnityEngine;
using System;

namespace Constants
{
    public static class Default
    {
        public const int ADD_GOLD = 1500;
        public const int GOLD = 500;
        public const int CASH  =  0;
        public const int REVIVE_COUNT = 3;

        public const string PLAYER_NAME = "Player";

        public const int SHOW_ADS_COUNT = 5;

        public const int BOOSTER_COST = 4000;
        public const int VIP_EXTRA_MONEY = 40000;

        public const int CHEATER_MAX_MONEY = 10000000;
        public const int CHEATER_MAX_PREMIUM = 10000;


        public const int COMBO_MULTIPLIER_MONEY = 2;
        public const int NEAR_MISS_MONEY = 5;
        public const int DISTANCE_MULTIPLIER_MONEY = 20;
        public const int TIME_ON_LANE_MULTIPLIER_MONEY = 10;
        public const int MAXCOMBO_MONEY = 45;

        public const int DISTANCE_SCORE_MULTIPLIER = 15;
        public const int TIME_OVER_N_SCORE_MULTIPLIER = 25;
        public const int TIME_ON_LANE_SCORE_MULTIPLIER = 15;
        public const int NEAR_MISS_SCORE_MULTIPLIER = 5;

        public const float FUEL_USAGE_FACTOR = 1.0f;

        public const float DISTANCE_MULTIPLIER = 0.1f;
        public const float TIME_OVER_N_MULTIPLIER = 0.1f;


        public const float NEARMISS_DISTANCE = 1.0f;
        public const float SPEED_OVER_N = 1.1f;

        public const int REVIVE_COST = 500;

        public const int MIN_RATE_COST = 25000;

        public static bool RECORDREPLAY;

        /// <summary>
        /// The near pair below holds the same numbers as this far pair.
        /// </summary>
        public const float cameraFarDistance = 11.3f;
        public const float cameraFarHeight = 5.55f;

        public const float cameraNearDistance = 11.3f;
        public const float cameraNearHeight = 5.55f;


        /// <summary>
        /// Backing field for controllType; assigning it directly raises no ControlTypeChanged
        /// event.
        /// </summary>
        static ControllType controlType;

        public static event Action<ControllType> ControlTypeChanged;
        public static ControllType controllType {

            get {
                return controlType;

            }
            
            set {

                controlType = value;

                // Runs after the store, so handlers that read controllType see the new value.
                SystemExtensions.CallCallback(ControlTypeChanged, value);

            }

        }

        #region TEMP

        /// <summary>
        /// A plain static field starting at NEAR; unlike controllType, changing it notifies nobody.
        /// </summary>
        public static CameraType GameCameraSettings = CameraType.NEAR;

        /// <summary>
        /// Starts false, as a static bool does, until something sets it.
        /// </summary>
        public static bool HDAndroid;

        #endregion
    }
}
