/*
 * Builds level-editor input rows for Unity vector fields and for lists of them. VectorDrawer is
 * used in the order SetContainer, Create, any number of Refresh calls, then Destroy. Create reads
 * _container, so SetContainer must come first. Create adds a title and a horizontal row, then one
 * numeric input per component, chosen by the container's value type. Each input writes its
 * component into a vector copied once from the container and sends the whole vector back with
 * SetValue. The list drawer classes only switch on horizontal layout for GenericListDrawer.
 */
using SongsOfConquest.Client;
using SongsOfConquest.Client.Context;
using SongsOfConquest.Client.Menu.Tooltip;
using SongsOfConquest.Client.Menu.Utils;
using SongsOfConquest.Client.UI;
using System;
using UnityEngine;
using UnityEngine.Scripting;

namespace SongsOfConquest.LevelEditor
{
    /// <summary>
    /// Registered for five vector types, and Create has one branch for each of them. A container of
    /// any other type gets only the title and an empty row.
    /// </summary>
    [FieldDrawer(typeof(Vector2))]
    [FieldDrawer(typeof(Vector3))]
    [FieldDrawer(typeof(Vector4))]
    [FieldDrawer(typeof(Vector2Int))]
    [FieldDrawer(typeof(Vector3Int))]
    [Preserve]
    public class VectorDrawer : IFieldDrawer
    {
        /// <summary>
        /// The localization handler is used only to look up the per-component labels and tooltips.
        /// </summary>
        [Preserve]
        public VectorDrawer(Common.Localization.ILocalizationHandler localizationHandler)
        {
            _localizationHandler = localizationHandler;
        }

        private readonly Common.Localization.ILocalizationHandler _localizationHandler;

        /// <summary>
        /// Set by SetContainer. Create and Destroy dereference it without a null check, so
        /// SetContainer must be called before either of them.
        /// </summary>
        private IFieldContainer _container;
        /// <summary>
        /// Row that holds the component inputs. It is built in Create with 8 units of spacing,
        /// toggled by Refresh and destroyed last in Destroy.
        /// </summary>
        private IUITransform _layoutParent;

        private IUITextMesh _titleText;

        /// <summary>
        /// Only the float vector branches store their inputs here. A Vector2 fills _xField and
        /// _yField and leaves _zField and _wField null, which is why every use of these fields is
        /// null-checked. The integer branches keep their inputs in locals instead.
        /// </summary>
        private IUITextMeshInputField _xField;
        private IUITextMeshInputField _yField;
        private IUITextMeshInputField _zField;
        private IUITextMeshInputField _wField;

        public void SetContainer(IFieldContainer container)
        {
            _container = container;
        }

        /// <summary>
        /// The title is created first, then the row. The component inputs are placed inside the row
        /// rather than directly under the container's parent.
        /// </summary>
        public void Create(IMenuFactoryCollection menuFactory)
        {
            _titleText = menuFactory.CreateTextMesh(_container.Parent, _container.LocalizedName);
            _titleText.Tooltip = new TooltipDescription(_container.LocalizedTooltip);

            _layoutParent = menuFactory.CreateHorizontalLayout(_container.Parent, 8f);

            // Exact type comparison: the container's value type must equal one of the five
            // registered vector types to get any inputs.
            if (_container.ValueType == typeof(Vector2))
            {
                DrawVector2(menuFactory, _container, _layoutParent);
            }
            else if (_container.ValueType == typeof(Vector3))
            {
                DrawVector3(menuFactory, _container, _layoutParent);
            }
            else if (_container.ValueType == typeof(Vector4))
            {
                DrawVector4(menuFactory, _container, _layoutParent);
            }
            else if (_container.ValueType == typeof(Vector2Int))
            {
                DrawVector2Int(menuFactory, _container, _layoutParent);
            }
            else if (_container.ValueType == typeof(Vector3Int))
            {
                DrawVector3Int(menuFactory, _container, _layoutParent);
            }

            // Destroy removes exactly this subscription.
            _container.OnActiveChanged += HandleContainerActiveChanged;
        }

        // this helps us handle when this container becomes disabled
        private void HandleContainerActiveChanged(bool isActive)
        {
            // Only fields created by a float branch are non-null here, so for an integer vector or
            // an unmatched type this method does nothing. Integer inputs get their own handler in
            // DrawVector2Int and DrawVector3Int.
            if (_xField != null)
            {
                _xField.Interactable = isActive;
            }

            if (_yField != null)
            {
                _yField.Interactable = isActive;
            }

            if (_zField != null)
            {
                _zField.Interactable = isActive;
            }

            if (_wField != null)
            {
                _wField.Interactable = isActive;
            }
        }

        /// <summary>
        /// Shows or hides the title and the row together. It only flips visibility and does not
        /// reread the container value, so the inputs keep their current text.
        /// </summary>
        public void Refresh(bool shouldShow)
        {
            _layoutParent.Active = shouldShow;
            _titleText.Active = shouldShow;
        }

        /// <summary>
        /// Tears down in reverse of Create: unsubscribe first, then the component inputs, then the
        /// title, then the row. Each input field is set to null after it is destroyed.
        /// </summary>
        public void Destroy()
        {
            _container.OnActiveChanged -= HandleContainerActiveChanged;

            if (_xField != null)
            {
                _xField.OnInputFieldChanged = null;
                _xField.Destroy();
                _xField = null;
            }

            if (_yField != null)
            {
                _yField.OnInputFieldChanged = null;
                _yField.Destroy();
                _yField = null;
            }

            if (_zField != null)
            {
                _zField.OnInputFieldChanged = null;
                _zField.Destroy();
                _zField = null;
            }

            if (_wField != null)
            {
                _wField.OnInputFieldChanged = null;
                _wField.Destroy();
                _wField = null;
            }

            _titleText.Destroy();
            _titleText = null;

            _layoutParent.Destroy();
            _layoutParent = null;
        }

        private void DrawVector2(IMenuFactoryCollection menuFactory, IFieldContainer container, IUITransform parent)
        {
            // The value is unboxed into a local copy, and the lambdas below all capture this one
            // local, so edits to different components accumulate. For example, starting from (1,
            // 2), entering 5 in X sends (5, 2), and then entering 7 in Y sends (5, 7).
            Vector2 vector = (Vector2)container.GetValue();

            // The label comes from GetText, while the tooltip uses TryGetText with an empty
            // fallback, so a missing tooltip key gives an empty tooltip rather than a failed
            // lookup.
            _xField = DrawFloatInputField(menuFactory,
                                          parent,
                                          container.IsActive,
                                          _localizationHandler.GetText("DataTypes/Vector/X"),
                                          _localizationHandler.TryGetText("DataTypes/Vector/X/Tooltip", string.Empty),
                                          vector.x,
                                          (newX) => { vector.x = newX; container.SetValue(vector, true); });

            _yField = DrawFloatInputField(menuFactory,
                                          parent,
                                          container.IsActive,
                                          _localizationHandler.GetText("DataTypes/Vector/Y"),
                                          _localizationHandler.TryGetText("DataTypes/Vector/Y/Tooltip", string.Empty),
                                          vector.y,
                                          (newY) => { vector.y = newY; container.SetValue(vector, true); });
        }

        private void DrawVector3(IMenuFactoryCollection menuFactory, IFieldContainer container, IUITransform parent)
        {
            // Same shared-copy pattern as DrawVector2, with a third input for Z that writes into
            // the same captured Vector3.
            Vector3 vector = (Vector3)container.GetValue();

            _xField = DrawFloatInputField(menuFactory,
                                          parent,
                                          container.IsActive,
                                          _localizationHandler.GetText("DataTypes/Vector/X"),
                                          _localizationHandler.TryGetText("DataTypes/Vector/X/Tooltip", string.Empty),
                                          vector.x,
                                          (newX) => { vector.x = newX; container.SetValue(vector, true); });

            _yField = DrawFloatInputField(menuFactory,
                                          parent,
                                          container.IsActive,
                                          _localizationHandler.GetText("DataTypes/Vector/Y"),
                                          _localizationHandler.TryGetText("DataTypes/Vector/Y/Tooltip", string.Empty),
                                          vector.y,
                                          (newY) => { vector.y = newY; container.SetValue(vector, true); });

            _zField = DrawFloatInputField(menuFactory,
                                          parent,
                                          container.IsActive,
                                          _localizationHandler.GetText("DataTypes/Vector/Z"),
                                          _localizationHandler.TryGetText("DataTypes/Vector/Z/Tooltip", string.Empty),
                                          vector.z,
                                          (newZ) => { vector.z = newZ; container.SetValue(vector, true); });
        }

        private void DrawVector4(IMenuFactoryCollection menuFactory, IFieldContainer container, IUITransform parent)
        {
            // Four inputs, X through W, each writing into the same captured Vector4 copy before
            // sending the whole vector with SetValue.
            Vector4 vector = (Vector4)container.GetValue();

            _xField = DrawFloatInputField(menuFactory,
                                          parent,
                                          container.IsActive,
                                          _localizationHandler.GetText("DataTypes/Vector/X"),
                                          _localizationHandler.TryGetText("DataTypes/Vector/X/Tooltip", string.Empty),
                                          vector.x,
                                          (newX) => { vector.x = newX; container.SetValue(vector, true); });

            _yField = DrawFloatInputField(menuFactory,
                                          parent,
                                          container.IsActive,
                                          _localizationHandler.GetText("DataTypes/Vector/Y"),
                                          _localizationHandler.TryGetText("DataTypes/Vector/Y/Tooltip", string.Empty),
                                          vector.y,
                                          (newY) => { vector.y = newY; container.SetValue(vector, true); });

            _zField = DrawFloatInputField(menuFactory,
                                          parent,
                                          container.IsActive,
                                          _localizationHandler.GetText("DataTypes/Vector/Z"),
                                          _localizationHandler.TryGetText("DataTypes/Vector/Z/Tooltip", string.Empty),
                                          vector.z,
                                          (newZ) => { vector.z = newZ; container.SetValue(vector, true); });

            _wField = DrawFloatInputField(menuFactory,
                                          parent,
                                          container.IsActive,
                                          _localizationHandler.GetText("DataTypes/Vector/W"),
                                          _localizationHandler.TryGetText("DataTypes/Vector/W/Tooltip", string.Empty),
                                          vector.w,
                                          (newW) => { vector.w = newW; container.SetValue(vector, true); });
        }

        private void DrawVector2Int(IMenuFactoryCollection menuFactory, IFieldContainer container, IUITransform parent)
        {
            // The integer inputs stay in locals captured by the lambda below rather than in the
            // member fields. That lambda, not HandleContainerActiveChanged, is what updates their
            // interactable state.
            Vector2Int vector = (Vector2Int)container.GetValue();

            IUITextMeshInputField xField = DrawIntInputField(
                                          menuFactory,
                                          parent,
                                          container.IsActive,
                                          _localizationHandler.GetText("DataTypes/Vector/X"),
                                          _localizationHandler.TryGetText("DataTypes/Vector/X/Tooltip", string.Empty),
                                          vector.x,
                                          (newX) => { vector.x = newX; container.SetValue(vector, true); });

            IUITextMeshInputField yField = DrawIntInputField(
                                          menuFactory,
                                          parent,
                                          container.IsActive,
                                          _localizationHandler.GetText("DataTypes/Vector/Y"),
                                          _localizationHandler.TryGetText("DataTypes/Vector/Y/Tooltip", string.Empty),
                                          vector.y,
                                          (newY) => { vector.y = newY; container.SetValue(vector, true); }
                                          );

            // Flips both inputs whenever the container's active state changes after creation. The
            // starting state comes from container.IsActive, which is passed to DrawIntInputField.
            container.OnActiveChanged += (x) =>
            {
                xField.Interactable = x;
                yField.Interactable = x;
            };
        }

        private void DrawVector3Int(IMenuFactoryCollection menuFactory, IFieldContainer container, IUITransform parent)
        {
            // Same pattern as DrawVector2Int with a Z input. All three callbacks share the
            // captured Vector3Int, so a Z edit keeps any earlier X and Y edits.
            Vector3Int vector = (Vector3Int)container.GetValue();

            IUITextMeshInputField xField = DrawIntInputField(
                                          menuFactory,
                                          parent,
                                          container.IsActive,
                                          _localizationHandler.GetText("DataTypes/Vector/X"),
                                          _localizationHandler.TryGetText("DataTypes/Vector/X/Tooltip", string.Empty),
                                          vector.x,
                                          (newX) => { vector.x = newX; container.SetValue(vector, true); });

            IUITextMeshInputField yField = DrawIntInputField(
                                          menuFactory,
                                          parent,
                                          container.IsActive,
                                          _localizationHandler.GetText("DataTypes/Vector/Y"),
                                          _localizationHandler.TryGetText("DataTypes/Vector/Y/Tooltip", string.Empty),
                                          vector.y,
                                          (newY) => { vector.y = newY; container.SetValue(vector, true); }
                                          );

            IUITextMeshInputField zField = DrawIntInputField(
                                          menuFactory,
                                          parent,
                                          container.IsActive,
                                          _localizationHandler.GetText("DataTypes/Vector/Z"),
                                          _localizationHandler.TryGetText("DataTypes/Vector/Z/Tooltip", string.Empty),
                                          vector.z,
                                          (newZ) => { vector.z = newZ; container.SetValue(vector, true); }
                                          );

            // Keeps all three integer inputs in step with the container's active state.
            container.OnActiveChanged += (x) =>
            {
                xField.Interactable = x;
                yField.Interactable = x;
                zField.Interactable = x;
            };
        }

        /// <summary>
        /// Creates one labelled input that shows the starting value as text. On change, the
        /// callback reads the field's integer value and passes it to onValueSet. Any exception on
        /// the way is caught and dropped, so text that cannot be read leaves the container's stored
        /// value as it was. The input starts interactable only if the container is active, and its
        /// content type limits entry to integers.
        /// </summary>
        private IUITextMeshInputField DrawIntInputField(IMenuFactoryCollection menuFactory, IUITransform parent,
            bool interactable, string label, string tooltip, int value, Action<int> onValueSet)
        {
            IUITextMeshInputField inputField = menuFactory.CreateTextMeshInputField(parent, label, string.Empty, value.ToString(), (x) =>
            {
                try
                {
                    onValueSet.SafeInvoke(x.InputFieldValueInt);
                }
                catch (Exception e)
                {
                    // Just intercept the casting exception here.
                }

            });

            inputField.Interactable = interactable;
            inputField.SetContentType(InputFieldContentType.IntegerNumber);
            inputField.Tooltip = new TooltipDescription(tooltip);
            return inputField;
        }

        /// <summary>
        /// Float counterpart of DrawIntInputField. It uses the same creation steps and the same
        /// swallowed-exception handling, but reads InputFieldValueFloat and limits entry to decimal
        /// numbers.
        /// </summary>
        private IUITextMeshInputField DrawFloatInputField(IMenuFactoryCollection menuFactory, IUITransform parent,
            bool interactable, string label, string tooltip, float value, Action<float> onValueSet)
        {
            IUITextMeshInputField inputField = menuFactory.CreateTextMeshInputField(parent, label, string.Empty, value.ToString(), (x) => {
                try
                {
                    onValueSet.SafeInvoke(x.InputFieldValueFloat);

                }
                catch (Exception e)
                {
                    // Just intercept the casting exception here.
                }
                });


            inputField.Interactable = interactable;
            inputField.SetContentType(InputFieldContentType.DecimalNumber);
            inputField.Tooltip = new TooltipDescription(tooltip);
            return inputField;
        }
    }

    /// <summary>
    /// Only overrides the layout flag. Everything else about drawing a List of Vector2 is inherited
    /// from GenericListDrawer, which receives the field factory.
    /// </summary>
    [FieldDrawer(typeof(System.Collections.Generic.List<Vector2>))]
    [Preserve]
    public class Vector2ListDrawer : GenericListDrawer
    {
        public Vector2ListDrawer(ILevelEditorFieldFactory fieldFactory) : base(fieldFactory)
        {
        }

        protected override bool ShouldDrawHorizontally()
        {
            // Vector2s are best displayed horizontally
            return true;
        }
    }

    [FieldDrawer(typeof(System.Collections.Generic.List<Vector3>))]
    [Preserve]
    public class Vector3ListDrawer : GenericListDrawer
    {
        public Vector3ListDrawer(ILevelEditorFieldFactory fieldFactory) : base(fieldFactory)
        {
        }

        protected override bool ShouldDrawHorizontally()
        {
            // Vector3s are best displayed horizontally
            return true;
        }
    }

    [FieldDrawer(typeof(System.Collections.Generic.List<Vector4>))]
    [Preserve]
    public class Vector4ListDrawer : GenericListDrawer
    {
        public Vector4ListDrawer(ILevelEditorFieldFactory fieldFactory) : base(fieldFactory)
        {
        }

        protected override bool ShouldDrawHorizontally()
        {
            // Vector4s are best displayed horizontally
            return true;
        }
    }

    /// <summary>
    /// Integer variant for lists of Vector2Int. Like the float list drawers, it differs from
    /// GenericListDrawer only by drawing horizontally.
    /// </summary>
    [FieldDrawer(typeof(System.Collections.Generic.List<Vector2Int>))]
    [Preserve]
    public class Vector2IntListDrawer : GenericListDrawer
    {
        public Vector2IntListDrawer(ILevelEditorFieldFactory fieldFactory) : base(fieldFactory)
        {
        }

        protected override bool ShouldDrawHorizontally()
        {
            // Vector2s are best displayed horizontally
            return true;
        }
    }

    [FieldDrawer(typeof(System.Collections.Generic.List<Vector3Int>))]
    [Preserve]
    public class Vector3IntListDrawer : GenericListDrawer
    {
        public Vector3IntListDrawer(ILevelEditorFieldFactory fieldFactory) : base(fieldFactory)
        {
        }

        protected override bool ShouldDrawHorizontally()
        {
            // Vector3s are best displayed horizontally
            return true;
        }
    }
}
