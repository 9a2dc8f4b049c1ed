/*
 * Copies a serialized Color field onto a sibling tk2d sprite every frame, using small observer
 * objects built from delegates. On enable it builds the observer array, which holds one color
 * observer aimed at the sprite. Init then copies the sprite's current color into the field. After
 * that, each Update writes the field back to the sprite whenever the two values differ. The
 * component also runs in the editor, so inspector edits to the field show up without entering play
 * mode.
 */
using System;
using UnityEngine;

[ExecuteInEditMode]
public class AnimatableProperties : MonoBehaviour
{
    private tk2dBaseSprite _sprite;
    public Color color;
    public ColorProperty colorWatcher;
    public Vector3Property scaleWatcher;

    protected IPropertyObserver[] allProperties;

    void OnEnable()
    {
        _sprite = GetComponent<tk2dBaseSprite>();

        // colorWatcher is assigned inside the array initializer, so the public field and the
        // array's only element are the same observer object.
        allProperties = new IPropertyObserver[] {
            colorWatcher = new ColorProperty()
            {
                compare = (a, b) => a == b,
                set = (p, target) => target.color = p,
                get = target => target.color,

                pick = () => color,
                pock = p => color = p,

                target = _sprite
            }
        };

        // Init has to run before the first Update; otherwise the field's serialized value would
        // overwrite the sprite's color instead of starting from it.
        foreach (var p in allProperties)
            p.Init();
    }

    void Update()
    {
        foreach (var p in allProperties)
            p.Update();
    }

    public interface IPropertyObserver
    {
        void Init();
        void Update();

        object target { get; set; }
    }

    [Serializable]
    public class PropertyObserver<DataType, TargetType> : IPropertyObserver
    {
        public Func<DataType, DataType, bool> compare;
        public System.Func<TargetType, DataType> get;
        public System.Action<DataType, TargetType> set;
        public Func<DataType> pick;
        public Action<DataType> pock;

        #region IPropertyObserver implementation

		[SerializeField]
        public object target { get; set; }

        public void Update()
        {
            // Writes the local value to the target only when Equals reports a difference, so
            // frames with no change do no write.
            if (get((TargetType)target).Equals(pick()) == false)
                set(pick(), (TargetType)target);
        }

        public void Init()
        {
            // Seeds the local copy from the target's current value.
            pock(get((TargetType)target));
        }
        #endregion
    }

    [Serializable]
    public class FloatProperty : PropertyObserver<float, tk2dBaseSprite>
    {

    }
    [Serializable]
    public class ColorProperty : PropertyObserver<Color, tk2dBaseSprite>
    {

    }
    [Serializable]
    public class Vector3Property : PropertyObserver<Vector3, tk2dBaseSprite>
    {

    }
}
