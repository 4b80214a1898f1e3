/*
 * Holds the path, name and display label of one browsed child node. The constructor stores them as
 * given, and all three can be set again later.
 */
using System;

namespace ralnoDex.DataTypes
{
    /// <summary>
    /// One child node found by browsing.
    /// </summary>
    [Serializable]
    public class DpiBrowseResult
    {
        public DpiBrowseResult(string nodePath, string name, string label)
        {
            NodePath = nodePath;
            Name = name;
            Label = label;
        }

        public string NodePath { get; set; }

        public string Name { get; set; }

        public string Label { get; set; }
    }
}
