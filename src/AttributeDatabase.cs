/*
 * Holds a list of game attributes kept in a Resources asset and looks them up by name and type.
 */
using UnityEngine;
using Hello.Validation;
using System.Collections.Generic;


public class AttributeDatabase : ValidatableScriptableObject
{
    public List<GameAttribute> attributes;

    public override void OnValidateObject(ValidationResultHandler pResultHandler)
    {
    }

    public static AttributeDatabase instance
    {
        get
        {
            // Loads on every read and keeps nothing; the result is null if no asset of this type
            // exists at that path.
            return Resources.Load("AttributeDatabase") as AttributeDatabase;
        }
    } 

    public T GetAttribute<T>(string pString) where T : GameAttribute
    {
        return attributes.Find((GameAttribute p) => { return p.name == pString && p is T; }) as T;
    }

}
