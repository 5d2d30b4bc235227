/*
 * Makes a level-editor map entity act as an atmosphere node, supplying its condition, radius and
 * blend distance from the entity's overridable data to the global Atmosphere system. The node is
 * added while the component is enabled and removed when it is disabled. Entity changes refill the
 * same data object in place, so the node's properties follow edits without registering again.
 */
using Fennelia.AtmosphereNS;
using SongsOfConquest.Common.Entities.Adventure;
using SongsOfConquest.Common.Map;
using Unity.Mathematics;
using UnityEngine;
using Zenject;

namespace SongsOfConquest.LevelEditor
{
    public class AtmosphereEditorBehavior : MonoBehaviour, ILevelEditorInjectable, IAtmosphereNode, IAtmosphereConditionProvider
    {
        [Inject]
        private IObjectSerializer _objectSerializer;
        [Inject]
        private ILevelEditorMapEntity _entity;

        public AtmosphereCondition Condition
        {
            // Without data the node reports a default condition and zero radius and blend
            // distance, and condition writes are dropped.
            get => _data?.Condition ?? default;
            set
            {
                if (_data != null) _data.Condition = value;
            }
        }
        public float3 Position => transform.position;
        public float Radius => _data?.Radius ?? 0f;
        public float BlendDistance => _data?.BlendDistance ?? 0f;

        private AtmosphereComponentOverridableData _data;

        [Inject]
        public void Initialize()
        {
            var res = _entity.Blueprint.GetComponentBlueprint<AtmosphereComponent>();
            _data = res.CreateOverridableData() as AtmosphereComponentOverridableData;
            _entity.OnEntityChanged += Recreate;
            
            Recreate();
        }

        void OnEnable()
        {
            Atmosphere.AddNode(this);
        }

        void OnDisable()
        {
            Atmosphere.RemoveNode(this);
        }
        
        private void Recreate()
        {
            if (_entity == null)
                return;

            _entity.Format.PopulateOverridableData(_objectSerializer, _data);
        }

        private void OnDestroy()
        {
            if (_entity != null)
            {
                _entity.OnEntityChanged -= Recreate;                
            }
        }
    }
}
