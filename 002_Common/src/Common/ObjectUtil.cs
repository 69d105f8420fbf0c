/*
 * Reads a property value by reflection, public or non-public, from an instance, following a dotted
 * path of properties where each step may carry a list index. An empty result is null.
 */
using System;
using System.Reflection;
using System.Data;

namespace Common
{
    public class ObjectUtil
    {
        /// <summary>
        /// 获取组件属性值，支持子属性，比如：BackColor，Height，GridView0.Width,GridView0.Columns[0].Width
        /// </summary>
        /// <param name="obj">组件</param>
        /// <param name="propertyName">属性名称</param>
        /// <returns>属性值</returns>
        public static object GetPropertyValueFormObject(object obj, string propertyName)
        {
            Object targetObj = obj;
            Object childObj = null;

            // A dot at position 0 gives 0, so such a name takes the single-property branch.
            if (propertyName.IndexOf(".") > 0)
            {
                //含有子属性
                string[] propertyNames = propertyName.Split('.');
                Object tempObj = targetObj;
                for (int i = 0; i < propertyNames.Length; i++)
                {
                    // For "Columns[0]" this yields "Columns" and "0]"; TrimEnd then leaves "0",
                    // which indexes the property's value as an IList.
                    string[] nameIndex = propertyNames[i].Split('[');
                    PropertyInfo tempPropertyInfo = tempObj.GetType().GetProperty(nameIndex[0], BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);

                    if (tempPropertyInfo != null)
                    {
                        tempObj = tempPropertyInfo.GetValue(tempObj, null);
                        if (nameIndex.Length > 1) tempObj = ((System.Collections.IList)tempObj)[int.Parse(nameIndex[1].TrimEnd(']'))];
                    }
                    else
                    {
                        // A missing property at any step of the path makes the whole result null.
                        return null;
                    }
                }
                childObj = tempObj;

            }
            else
            {
                PropertyInfo sourcePropertyInfo = targetObj.GetType().GetProperty(propertyName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);

                if (sourcePropertyInfo != null)
                {
                    childObj = sourcePropertyInfo.GetValue(targetObj, null);
                }
            }
            return childObj;
        }
    }
}
