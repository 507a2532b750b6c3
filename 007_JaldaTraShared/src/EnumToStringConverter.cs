/*
 * Maps key types, audit trail event types, online device types and online device product codes to
 * display strings taken from SharedStrings. Each public Convert overload is a switch over one
 * enum. Any value a switch does not list falls back to the enum's ToString() text. Audit events
 * from remote opening keys, and relay input events, go through one private helper that picks the
 * text from the additional event flags.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JaldaTra.Shared.OnlineDevices;
using JaldaTra.Shared.AuditLogs;
using JaldaTra.Shared.Keys;

namespace JaldaTra.Shared
{
    public static class EnumToStringConverter
    {
        #region Public

        /// <summary>
        /// Returns the display text for a key type; RemoteOpeningKey is shown with the RemoteUnlock
        /// text rather than with a string named after itself.
        /// </summary>
        public static string Convert(KeyType type)
        {
            string returnString = null;

            switch (type)
            {
                case KeyType.K5Key:
                    returnString = SharedStrings.K5Key;
                    break;

                case KeyType.KeyFob:
                    returnString = SharedStrings.KeyFob;
                    break;

                case KeyType.PhoneKey:
                    returnString = SharedStrings.PhoneKey;
                    break;
                
                case KeyType.RemoteOpeningKey:
                    returnString = SharedStrings.RemoteUnlock;
                    break;

                default:
                    // Unlisted values fall back to the enum member name, or to the plain number
                    // when the value matches no declared member.
                    returnString = type.ToString();
                    break;
            }

            return returnString;
        }

        /// <summary>
        /// When the relay helper is reached, properties must not be null, because the helper reads
        /// properties.Count before anything else.
        /// </summary>
        public static string Convert(AuditTrailLogEntryEventType type, List<AuditLogEntryLogAdditionalEventType> properties, KeyType? keyType)
        {
            string returnString = null;

            // A null keyType never matches, since comparing an empty nullable with a value gives
            // false. For a remote opening key the event type does not pick the text: AccessGranted
            // with [RelayOff] yields RelayDeactivated, not AccessGranted.
            if (keyType == KeyType.RemoteOpeningKey)
            {
                return getRelayInputText(type, properties);
            }

            switch (type)
            {
                case AuditTrailLogEntryEventType.AccessDenied:
                    returnString = SharedStrings.AccessDenied;
                    break;

                case AuditTrailLogEntryEventType.AccessGranted:
                    returnString = SharedStrings.AccessGranted;
                    break;

                case AuditTrailLogEntryEventType.Programmed:
                    returnString = SharedStrings.DeviceProgrammed;
                    break;

                case AuditTrailLogEntryEventType.RelayInput:
                    // Relay input events from any other key type, or with no key type, reach the
                    // same helper, so they get the same relay on or off wording.
                    returnString = getRelayInputText(type, properties);
                    break;

                default:
                    returnString = type.ToString();
                    break;
            }

            return returnString;
        }

        public static string Convert(OnlineDeviceType type)
        {
            string returnString = null;

            switch (type)
            {
                case OnlineDeviceType.NetworkModule:
                    returnString = SharedStrings.NetworkModule;
                    break;

                case OnlineDeviceType.Reader:
                    returnString = SharedStrings.Reader;
                    break;

                case OnlineDeviceType.OnlineModule:
                    returnString = SharedStrings.OnlineModule;
                    break;

                default:
                    returnString = type.ToString();
                    break;
            }

            return returnString;
        }

        /// <summary>
        /// The N510 codes map to HotSpot-prefixed strings. Unknown is given SharedStrings.Unknown
        /// instead of falling through to its member name.
        /// </summary>
        public static string Convert(OnlineDeviceProductCode productCode)
        {
            string returnString = null;

            switch (productCode)
            {
                case OnlineDeviceProductCode.N500:
                    returnString = SharedStrings.OnlineDeviceProductCode_N500;
                    break;

                case OnlineDeviceProductCode.N501:
                    returnString = SharedStrings.OnlineDeviceProductCode_N501;
                    break;

                case OnlineDeviceProductCode.N502:
                    returnString = SharedStrings.OnlineDeviceProductCode_N502;
                    break;

                case OnlineDeviceProductCode.N504:
                    returnString = SharedStrings.OnlineDeviceProductCode_N504;
                    break;

                case OnlineDeviceProductCode.N505:
                    returnString = SharedStrings.OnlineDeviceProductCode_N505;
                    break;

                case OnlineDeviceProductCode.N506:
                    returnString = SharedStrings.OnlineDeviceProductCode_N506;
                    break;

                case OnlineDeviceProductCode.N507:
                    returnString = SharedStrings.OnlineDeviceProductCode_N507;
                    break;
                case OnlineDeviceProductCode.N510_100:
                    returnString = SharedStrings.OnlineDeviceProductCode_HotSpotN510_100;
                    break;
                case OnlineDeviceProductCode.N510_110:
                    returnString = SharedStrings.OnlineDeviceProductCode_HotSpotN510_110;
                    break;

                case OnlineDeviceProductCode.N510_200:
                    returnString = SharedStrings.OnlineDeviceProductCode_HotSpotN510_200;
                    break;
                case OnlineDeviceProductCode.N510_220:
                    returnString = SharedStrings.OnlineDeviceProductCode_HotSpotN510_220;
                    break;
                case OnlineDeviceProductCode.Unknown:
                    returnString = SharedStrings.Unknown;
                    break;

                default:
                    returnString = productCode.ToString();
                    break;
            }

            return returnString;
        }

        #endregion
        #region Private

        /// <summary>
        /// RelayOn is checked before RelayOff, so a list holding both flags yields RelayActivated.
        /// An empty list, or one with neither flag, returns the event type's own name, for example
        /// RelayInput.
        /// </summary>
        private static string getRelayInputText(AuditTrailLogEntryEventType type, List<AuditLogEntryLogAdditionalEventType> properties)
        {
            string retVal = null;

            if (properties.Count > 0)
            {
                if (properties.Contains(AuditLogEntryLogAdditionalEventType.RelayOn))
                {
                    retVal = SharedStrings.RelayActivated;
                }
                else if (properties.Contains(AuditLogEntryLogAdditionalEventType.RelayOff))
                {
                    retVal = SharedStrings.RelayDeactivated;
                }
                else
                {
                    retVal = type.ToString();
                }
            }
            else
            {
                retVal = type.ToString();
            }

            return retVal;
        }
        #endregion
    }
}
