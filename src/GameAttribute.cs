/*
 * Base for named, validatable game data. Validation is routed to OnValidateAttribute, and
 * subclasses use the helpers to load a named JSON text asset and read dotted paths from it. Both
 * helpers report each success or failure through the object's stored result handler rather than
 * throwing.
 */
using UnityEngine;
using JohJSON;
using Hello.Validation;
using System.Linq;
using System;

public abstract class GameAttribute : ValidatableScriptableObject
{
    public string description;


    public abstract void OnValidateAttribute(ValidationResultHandler pResultHandler);

    public override void OnValidateObject(ValidationResultHandler pResultHandler)
    {
        OnValidateAttribute(pResultHandler);
    }

    protected bool CompileJSON(string pAssetName, out JSONNode pResult)
    {
        // A null or empty name returns false without reporting anything.
        if (!String.IsNullOrEmpty(pAssetName))
        {

            try
            {
                TextAsset asset = this.GetAsset<TextAsset>(pAssetName);

                if (asset == null)
                {
                    // Thrown so that a missing asset goes through the same reporting path as any
                    // exception raised while parsing.
                    throw new UnityException("no json asset: " + pAssetName);
                }

                string json = asset.text;
                pResult = JSONNode.CreateFromString(json);

                this._resultHandler(new ValidationResult()
                {
                    success = true,
                    message = String.Format("Valid JSON {0}", asset.name),
                    source = this
                });

                return true;
            }
            catch (Exception e)
            {
                this._resultHandler(new ValidationResult()
                {
                    message = String.Format("Json Parsing Parsing Error {0} {1}", pAssetName, e.Message),
                    source = this
                });

                pResult = null;
                return false;
            }

        }
        else
        {
            pResult = null;
            return false;
        }
    }

    protected string GetJSONString(JSONNode pNode, params string[] pPath)
    {
        JSONNode node = pNode;

        // A null node returns null without reporting.
        if (node == null)
            return null;

        string desc = string.Join(".", pPath);

        // Descends one key at a time, so for the path a, b it reads pNode["a"]["b"]; the first
        // missing key reports the whole path a.b and returns null.
        for (int i = 0; i < pPath.Length; i++)
        {
            if (!node.PropertyExists(pPath[i]))
            {
                this._resultHandler(new ValidationResult()
                {
                    message = String.Format("{0} could not be found", desc),
                    source = this
                });

                return null;
            }
            else
            {
                node = node[pPath[i]];
            }
        }

        this._resultHandler(new ValidationResult() { message = String.Format("found: {0}", string.Join(".", pPath)), success = true, source = this });
        return node.asText;

    }
}
