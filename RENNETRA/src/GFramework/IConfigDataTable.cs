/*
 * Contract for a named table of records of one type, loadable from a string, a TextAsset or an
 * asset path, with paired BeginLoadAppend and EndLoadAppend calls and a clear.
 */
using System;
using UnityEngine;

namespace GFramework
{
    public interface IConfigDataTable
    {
        Int32 Count { get; }

        Type RecordType { get; }

        String GetName();

        void BeginLoadAppend();

        void EndLoadAppend();

        void LoadFromString(String content);

        void LoadFromAsset(TextAsset asset);

        void LoadFromAssetPath(String assetPath);

        void Clear();
    }
}
