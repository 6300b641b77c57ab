/*
 * Two generic extension helpers: an in-place element swap for any IList, and a deep copy made by
 * serializing to JSON and back.
 */
using System.Collections.Generic;
using System.Linq;

namespace TelopAssistants
{
    public static class ListUtil
    {
        public static void Swap<T>(this IList<T> self, int index1, int index2)
        {
            // An index at or beyond Count makes it return without swapping.
            if (self.Count <= index1 || self.Count <= index2)
            {
                return;
            }
            var temp = self[index1];
            self[index1] = self[index2];
            self[index2] = temp;
        }

        /// <summary>
        /// リストをDeepCloneする
        /// シリアライズ/デシリアライズ可能であることが前提
        /// </summary>
        public static T DeepClone<T>(this T src)
        {
            // Replace makes deserialization build fresh collections instead of appending to ones a
            // constructor already filled, so copies don't double up items.
            var settings = new Newtonsoft.Json.JsonSerializerSettings
            {
                ObjectCreationHandling = Newtonsoft.Json.ObjectCreationHandling.Replace
            };
            var json = Newtonsoft.Json.JsonConvert.SerializeObject(src, settings);
            return Newtonsoft.Json.JsonConvert.DeserializeObject<T>(json, settings);
        }
    }
}
