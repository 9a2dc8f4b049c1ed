/*
 * Builds per-language dialogue data from JSON text assets during validation and serves it by
 * language at run time. Validation compiles one asset per used language and turns its nodes array
 * into DialogueNode objects that all share this object's atlas. Each node reads its side, speaker,
 * text and optional face sprite, and nodes can be chained through nextNode and flattened into a
 * list.
 */
using UnityEngine;
using System.Collections.Generic;
using Hello.Validation;
using System;

public class Dialogue : GameAttribute
{
    public tk2dSpriteCollectionData atlas;
    public List<DialogueSequence> languages = new List<DialogueSequence>();

    [Serializable]
    public class DialogueSequence
    {
        [HideInInspector]
        public tk2dSpriteCollectionData collection;

        public Globalizer.Language language;
        public List<DialogueNode> dialogues;
    }

    

    public enum Side
    {
        up,
        down
    }

    public override void OnValidateAttribute(ValidationResultHandler pResultHandler)
    {
        // Clearing first means a language whose JSON fails to compile is dropped rather than kept
        // from an earlier run.
        this.languages.Clear();

        foreach (Globalizer.Language language in Globalizer.usedLanguages)
        {
            JohJSON.JSONNode node;
            // For an object named Intro and English this asks for an asset named Intro_ENGLISH,
            // since the enum prints its member name.
            if (CompileJSON(String.Format("{0}_{1}", this.name, language), out node))
            {
                DialogueSequence sequence = GenerateDialogueSequence(node, language);
                

                this.languages.Add(sequence);
            }
        }
    }

    public List<DialogueNode> GetDialoge(Globalizer.Language pLanguage)
    {
        // Takes the first sequence for the language; a missing one logs an error and yields null
        // rather than an empty list.
        DialogueSequence sequence = languages.Find((DialogueSequence p) => { return p.language == pLanguage; });

        if (sequence == null)
        {
            Debug.LogError("could not find language " + pLanguage);
            return null;
        }

        return sequence.dialogues;
    }

    private DialogueSequence GenerateDialogueSequence(JohJSON.JSONNode compiledJSON, Globalizer.Language lan)
    {
        
        DialogueSequence sequence = new DialogueSequence();
        sequence.language = lan;

        sequence.dialogues = new List<DialogueNode>();

        sequence.collection = this.atlas;
        AssertNotNull(sequence.collection, "no atlas");

        for (int i = 0; i < compiledJSON["nodes"].length; i++)
        {
            DialogueNode node = new DialogueNode();
            node.Load(compiledJSON["nodes"][i], this, this._resultHandler);
            sequence.dialogues.Add(node);
        }

        return sequence;
    }

    [Serializable]
    public class DialogueNode
    {
        public DialogueNode Load(JohJSON.JSONNode pNode, Dialogue pDialoge, ValidationResultHandler pResultHandler)
        {
            // Case-insensitive match on up; any other text becomes down.
            this.side = pNode["side"].asText.ToUpper() == Side.up.ToString().ToUpper() ? Side.up : Side.down;

            character = pNode["character"].asText;

            if (String.IsNullOrEmpty(character))
            {

                // A missing character is reported, but the node is still built and returned.
                pResultHandler(new ValidationResult() { message = "no character defined in " + pDialoge.name, source = pDialoge });

            }


            text = pNode["text"].asText;

            // A JSON null or missing text for face marks the node as faceless; otherwise the name
            // is resolved to a sprite id in the dialogue's atlas.
            if (pNode["face"].nodeType == JohJSON.JSONNodeType.Null || pNode["face"].textVal == null)
            {
                noFace = true;
                face = null;
            }
            else
            {
                noFace = false;

                face = new IconDefinition { collection = pDialoge.atlas, spriteDefinitionID = pDialoge.atlas.GetSpriteIdByName(pNode["face"].asText) };
            }


       

            return this;
        }

        public string text;
        public Side side;
        public IconDefinition face;

        public string character;
        public DialogueNode nextNode;
        public bool noFace;

        public void AppendNode(DialogueNode pNextNode)
        {
            this.nextNode = pNextNode;
        }

        public List<DialogueNode> AsList()
        {
            List<DialogueNode> list = new List<DialogueNode>();
            DialogueNode node = this;

            // Walks nextNode links starting with this node, so the list always begins with it.
            while (node != null)
            {
                list.Add(node);
                node = node.nextNode;
            }

            return list;
        }
    }

}
