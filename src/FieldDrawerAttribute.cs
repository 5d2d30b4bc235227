/*
 * Tags a drawer class or struct with the field type it draws. AllowMultiple lets one class carry
 * the attribute several times, and Preserve keeps it from being stripped.
 */
using System;
using SongsOfConquest.Client.Core;
using Zenject;
using UnityEngine.Scripting;

namespace SongsOfConquest.LevelEditor
{
    [AttributeUsage( AttributeTargets.Class | AttributeTargets.Struct, AllowMultiple = true), Preserve]
    public class FieldDrawerAttribute : Attribute
    {
        public Type TypeToDraw;
        
        public FieldDrawerAttribute(Type typeToDraw)
        {
            TypeToDraw = typeToDraw;
        }
    }
}
