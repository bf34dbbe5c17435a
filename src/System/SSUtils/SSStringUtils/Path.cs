/*
 * Joins the parts with System.IO.Path.Combine in order, then turns every backslash into a forward
 * slash.
 */
using System;
using UnityEngine;
using System.Linq;

namespace Assets.Scripts.System.SSUtils.SSStringUtils
{
    public class Path
    {
        public static string MakePath(params string[] pathParts)
        {
            return pathParts.Aggregate(global::System.IO.Path.Combine).Replace("\\", "/");
        }
    }
}
