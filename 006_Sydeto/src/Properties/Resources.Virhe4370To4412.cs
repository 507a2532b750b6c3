namespace Sydeto.P10if.Properties {
    internal partial class Resources {
        
        /// <summary>
        ///   Looks up a localized string similar to The lock returned an error when attempting to add a permission. The permission has not been added..
        /// </summary>
        internal static string virhe4370 {
            get {
                return ResourceManager.GetString("virhe4370", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The permission could not be added because the specified date/time period is invalid..
        /// </summary>
        internal static string virhe4371 {
            get {
                return ResourceManager.GetString("virhe4371", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The permission could not be added because the specified permission ID is already in use..
        /// </summary>
        internal static string virhe4372 {
            get {
                return ResourceManager.GetString("virhe4372", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The lock returned an error when attempting to remove a permission. The permission has not been removed..
        /// </summary>
        internal static string virhe4373 {
            get {
                return ResourceManager.GetString("virhe4373", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The lock returned an error when attempting to set the time and date. Time and date has not been set for the lock..
        /// </summary>
        internal static string virhe4374 {
            get {
                return ResourceManager.GetString("virhe4374", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The lock returned an error when attempting to set the time zone. Time zone has not been set..
        /// </summary>
        internal static string virhe4375 {
            get {
                return ResourceManager.GetString("virhe4375", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The lock returned an error when attempting to synchronise the time..
        /// </summary>
        internal static string virhe4376 {
            get {
                return ResourceManager.GetString("virhe4376", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The lock returned an error when attempting to change the sydeTo ID. The sydeTo ID has not been changed for the lock..
        /// </summary>
        internal static string virhe4377 {
            get {
                return ResourceManager.GetString("virhe4377", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The lock returned an error when attempting to remove a key from the lock.  The key has not been removed..
        /// </summary>
        internal static string virhe4378 {
            get {
                return ResourceManager.GetString("virhe4378", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The lock returned an error when attempting to perform lock authentication for adding a permission..
        /// </summary>
        internal static string virhe4379 {
            get {
                return ResourceManager.GetString("virhe4379", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The lock returned an error when attempting to perform lock authentication for removing a permission..
        /// </summary>
        internal static string virhe4380 {
            get {
                return ResourceManager.GetString("virhe4380", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The lock returned an error when attempting to perform lock authentication for removing a key..
        /// </summary>
        internal static string virhe4381 {
            get {
                return ResourceManager.GetString("virhe4381", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The lock returned an error when attempting to perform lock authentication for setting the time and date..
        /// </summary>
        internal static string virhe4383 {
            get {
                return ResourceManager.GetString("virhe4383", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The lock returned an error when attempting to perform lock authentication for setting the time zone..
        /// </summary>
        internal static string virhe4384 {
            get {
                return ResourceManager.GetString("virhe4384", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The lock returned an error when attempting to perform lock authentication for synchronising the time..
        /// </summary>
        internal static string virhe4385 {
            get {
                return ResourceManager.GetString("virhe4385", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The lock returned an error when attempting to perform lock authentication for changing the sydeTo ID..
        /// </summary>
        internal static string virhe4386 {
            get {
                return ResourceManager.GetString("virhe4386", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The key given to Add Permission is invalid, please provide a valid key and try again. Valid key requires for a DESFire key: first byte is 0x00, and last byte supports diversification and is set to 0x00 or 0x01. 3KDES key with two byte proximity format support: first two bytes are 0x00, and last byte supports diversification and is set to 0x00 or 0x01..
        /// </summary>
        internal static string virhe4387 {
            get {
                return ResourceManager.GetString("virhe4387", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The key given to Key Diversification is not a valid as it is set to 0x00, 0x01 or 0x02. Valid key requires for a DESFire key: first byte is 0x00, and last byte supports diversification and is not set to 0x00, 0x01 or 0x02. 3KDES key with two byte proximity format support: first two bytes are 0x00, and last byte supports diversification and is not set to 0x00, 0x01 or 0x02..
        /// </summary>
        internal static string virhe4388 {
            get {
                return ResourceManager.GetString("virhe4388", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The key given to Remove Key is the administrator key that cannot be removed.  Administrator keys can only be changed using the ChangeAdminKey method..
        /// </summary>
        internal static string virhe4389 {
            get {
                return ResourceManager.GetString("virhe4389", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The SetMasterKey command failed, this is caused by trying to change the administrator key with the sydeTo ChangeAdminKey method.  Administrator keys can only be changed with the sydeTo ChangeAdminKey method..
        /// </summary>
        internal static string virhe4390 {
            get {
                return ResourceManager.GetString("virhe4390", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The SetMasterKey command failed as Key Diversification is disabled in the lock..
        /// </summary>
        internal static string virhe4391 {
            get {
                return ResourceManager.GetString("virhe4391", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The SetDESKey command failed, this is caused by trying to change the administrator key with the sydeTo ChangeAdminKey method.  Administrator keys can only be changed with the sydeTo ChangeAdminKey method..
        /// </summary>
        internal static string virhe4392 {
            get {
                return ResourceManager.GetString("virhe4392", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The Change Key command failed as the old key is not found, or the command is sent by lock type 10IF version sending an Change Key to S10 lock, but old key and new key does not match in the first byte..
        /// </summary>
        internal static string virhe4393 {
            get {
                return ResourceManager.GetString("virhe4393", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to AX: To Remove Key command failed, this is caused by the removing an administrator key.  Administrator keys can only be removed with the sydeTo ChangeAdminKey method..
        /// </summary>
        internal static string virhe4394 {
            get {
                return ResourceManager.GetString("virhe4394", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to AX: This is caused by trying to set too many times, wait for 15 minutes and retry..
        /// </summary>
        internal static string virhe4395 {
            get {
                return ResourceManager.GetString("virhe4395", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Too short secure message response.  Possibly due to being too close to lock..
        /// </summary>
        internal static string virhe4396 {
            get {
                return ResourceManager.GetString("virhe4396", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The lock returned an error when attempting to set the time zone. This is likely due to invalid time/timezone values..
        /// </summary>
        internal static string virhe4397 {
            get {
                return ResourceManager.GetString("virhe4397", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The K770 request failed because the requested lock address exceeds the lock&apos;s authorization table size. If this is a 10if lock, check the spare key configuration using K786 and adjust the request accordingly..
        /// </summary>
        internal static string virhe4398 {
            get {
                return ResourceManager.GetString("virhe4398", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to These 4-byte K770 lock addresses are allowed: 0xFFFFFF01-0xFFFFFFFF, and 0x00FFFF01-0x00FFFFFF, approximately 510 addresses in total.
        /// </summary>
        internal static string virhe4399 {
            get {
                return ResourceManager.GetString("virhe4399", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unknown response code..
        /// </summary>
        internal static string virhe44 {
            get {
                return ResourceManager.GetString("virhe44", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to These 4-byte K789 lock addresses are allowed: 0xFFF00001-0xFFFFFFFF, and 0x00F00001-0x00F0FFFF, approximately 1000 addresses in total..
        /// </summary>
        internal static string virhe4400 {
            get {
                return ResourceManager.GetString("virhe4400", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The K789 request failed because the requested lock address exceeds the lock&apos;s authorization table size. Please adjust the request accordingly..
        /// </summary>
        internal static string virhe4401 {
            get {
                return ResourceManager.GetString("virhe4401", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PreventCommand requested command is invalid for the lock. Available commands for the lock can be retrieved using K792.
        /// </summary>
        internal static string virhe4402 {
            get {
                return ResourceManager.GetString("virhe4402", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to When removing prevented commands, you need to pass all at once or none. Also remember to change the first byte.
        /// </summary>
        internal static string virhe4403 {
            get {
                return ResourceManager.GetString("virhe4403", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The lock returned an error when attempting add prevented command. Please make sure that the command to be prevented is supported by the lock you are using. Available commands for the lock can be retrieved using K792..
        /// </summary>
        internal static string virhe4404 {
            get {
                return ResourceManager.GetString("virhe4404", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Malformed settings-parameter for addPreventedCommand. Please check the lock model. Settings-parameter must be in the format F.x.y.z. See the console example for completion for more examples..
        /// </summary>
        internal static string virhe4405 {
            get {
                return ResourceManager.GetString("virhe4405", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DeleteKeyCard command failed, reason can be that the key is not found, or the attempt to remove key is illegal, such as removing an administrator key or removing a key from another lock type version..
        /// </summary>
        internal static string virhe4406 {
            get {
                return ResourceManager.GetString("virhe4406", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to As you are using non-default configuration for the protocol, this lock does not support IP connectivity at all..
        /// </summary>
        internal static string virhe4407 {
            get {
                return ResourceManager.GetString("virhe4407", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This lock is not configured on the BLE network the locking device listens to. The locking device could also be out of range of the lock..
        /// </summary>
        internal static string virhe4408 {
            get {
                return ResourceManager.GetString("virhe4408", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to As you are using non-default configuration for the protocol, this lock does not support BLE connectivity..
        /// </summary>
        internal static string virhe4409 {
            get {
                return ResourceManager.GetString("virhe4409", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not running BLE networking..
        /// </summary>
        internal static string virhe4410 {
            get {
                return ResourceManager.GetString("virhe4410", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Connection attempt timeout..
        /// </summary>
        internal static string virhe4411 {
            get {
                return ResourceManager.GetString("virhe4411", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to A connection attempt with this lock is already underway..
        /// </summary>
        internal static string virhe4412 {
            get {
                return ResourceManager.GetString("virhe4412", resourceCulture);
            }
        }
    }
}
