/*
 * Keeps the two MSAL token caches in user settings, encrypted with Windows DPAPI for the current
 * user plus an extra entropy value and stored as Base64 text. The getter reads the setting chosen
 * by the cache type, then decodes and decrypts it. The setter encrypts, encodes, writes and saves
 * it, or writes null to clear it. Both run under one shared lock, and any exception is reported
 * and ends as a null result or no change.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Pririza.DorneTra
{
    internal class Common
    {
        //
        // Definitions
        //

        public enum MsalCacheType { Graph, Exo };



        //
        // Members
        //

        static byte[] entropy = Encoding.ASCII.GetBytes(Constants._LocalSecretKeyEntropy);
        /// <summary>
        /// Shared by the getter and the setter so one thread never reads a setting while another is
        /// writing and saving it.
        /// </summary>
        private static readonly object cacheAccessLock = new object();



        //
        // Methods
        //

        public static byte[] MsalCacheGetProtectedData(MsalCacheType cacheType)
        {
            lock (cacheAccessLock)
            {
                try
                {
                    // Stays null for a cache type with no case, which then returns null just like
                    // an empty setting.
                    string CacheSetting = null;

                    switch (cacheType)
                    {
                        case MsalCacheType.Graph:
                            CacheSetting = Properties.Settings.Default.TokenCacheGraph;
                            break;
                        case MsalCacheType.Exo:
                            CacheSetting = Properties.Settings.Default.TokenCacheExo;
                            break;
                    }

                    if (string.IsNullOrEmpty(CacheSetting))
                        return null;

                    byte[] encryptedCachedBytes = Convert.FromBase64String(CacheSetting);

                    // Unprotect needs the same entropy and CurrentUser scope that the setter used;
                    // bytes saved by another Windows user fail here and end in the catch.
                    return (encryptedCachedBytes == null) ? null : ProtectedData.Unprotect(encryptedCachedBytes, entropy, DataProtectionScope.CurrentUser);
                }
                catch (Exception e)
                {
                    global::틳.ErrorReporter.Report(Constants._ErrorMessageRetrieveTokenCache + e.Message, true);
                }
            }

            return null;
        }


        public static void MsalCacheSetProtectedData(byte[] cacheBytes, MsalCacheType cacheType)
        {
            lock (cacheAccessLock)
            {
                try
                {
                    switch (cacheType)
                    {
                        case MsalCacheType.Graph:
                            // A null cache is stored as a null setting, which the getter then
                            // reads as nothing cached.
                            Properties.Settings.Default.TokenCacheGraph = cacheBytes == null ? null : Convert.ToBase64String(ProtectedData.Protect(cacheBytes, entropy, DataProtectionScope.CurrentUser));
                            break;
                        case MsalCacheType.Exo:
                            Properties.Settings.Default.TokenCacheExo = cacheBytes == null ? null : Convert.ToBase64String(ProtectedData.Protect(cacheBytes, entropy, DataProtectionScope.CurrentUser));
                            break;
                    }

                    Properties.Settings.Default.Save();
                }
                catch (Exception e)
                {
                    global::틳.ErrorReporter.Report(Constants._ErrorMessageSaveTokenCache + e.Message, true);
                }
            }
        }
    }
}
