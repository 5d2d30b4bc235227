/*
 * Stores one stroke of per-cell value changes as two parallel arrays, cells and before/after
 * pairs, so the stroke can be replayed or reverted as an editor command. Subclasses supply
 * ApplyValue to write a single cell. Execute writes each After value and Undo writes each Before
 * value, and both then call the map manager's Apply once for the whole stroke rather than once per
 * cell.
 */
using SongsOfConquest.Common.Map;
using SongsOfConquest.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Zenject;

namespace SongsOfConquest.LevelEditor
{
    [Serializable]
    public abstract class DrawValueCommand : IEditorCommand
    {
        protected readonly IMapManager _mapManager;
  
        [SerializeField] private int _length;
        [SerializeField] private Vector2Int[] _points;
        [SerializeField] private ValuePair[] _values;

        /// <summary>
        /// A Dictionary enumerates Keys and Values in matching order, so index i of both arrays
        /// describes the same cell. Arrays are kept because Unity does not serialize dictionaries.
        /// </summary>
        public DrawValueCommand(IMapManager mapManager, Dictionary<Vector2Int, ValuePair> list)
        {
            _mapManager = mapManager;
            _length = list.Count;
            _points = list.Keys.ToArray();
            _values = list.Values.ToArray();
        }

        public void Execute()
        {
            for (int i = 0; i < _length; i++)
            {
                ApplyValue(_points[i], _values[i].After);
            }
            _mapManager.Apply(true);
        }

        public void Undo()
        {
            for (int i = 0; i < _length; i++)
            {
                ApplyValue(_points[i], _values[i].Before);
            }
            _mapManager.Apply(true);
        }

        protected abstract void ApplyValue(Vector2Int point, int value);
    }
}
