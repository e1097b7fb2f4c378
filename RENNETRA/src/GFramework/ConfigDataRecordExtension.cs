/*
 * Extension methods that turn raw config text into typed values. Each returns the given default
 * when the text is null or empty, and the numeric readers also log and fall back to the default
 * when parsing fails.
 */
using System;
using System.Globalization;
namespace GFramework
{
    public static class ConfigDataRecordExtension
    {
        public static int ReadInt(this IConfigDataRecord record,string value,int defValue = 0)
        {
            if(string.IsNullOrEmpty(value))
            {
                return defValue;
            }

            // Parse failures, including overflow such as "3000000000", are caught, logged to the
            // Unity console and replaced by the default.
            try
            {
                return int.Parse(value);
            }
            catch(Exception e)
            {
                UnityEngine.Debug.LogError(value + " " + e);
                return defValue;
            }
        }

        public static float ReadFloat(this IConfigDataRecord record, string value, float defValue = 0f)
        {
            if (string.IsNullOrEmpty(value))
            {
                return defValue;
            }

            try
            {
                // The invariant culture makes "1.5" parse the same way whatever the machine's
                // locale.
                return float.Parse(value, CultureInfo.InvariantCulture);
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogError(value + " " + e);
                return defValue;
            }
        }

        public static bool ReadBool(this IConfigDataRecord record, string value, bool defValue = false)
        {
            if (string.IsNullOrEmpty(value))
            {
                return defValue;
            }
            // Only "1" or any casing of "true" gives true; other text such as "yes" gives false,
            // not the default.
            return value == "1" || value.ToLower() == "true"; 
        }

        public static string ReadString(this IConfigDataRecord record, string value, string defValue = null)
        {
            if (string.IsNullOrEmpty(value))
            {
                return defValue;
            }
            return value;
        }


    }
}
