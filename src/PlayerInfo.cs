/*
 * Tracks player progress: the owned attributes, including completed missions, and the chosen
 * language, with JSON save and load. Saving writes the owned attribute names plus, for each owned
 * mission, its name and best star flags. Loading clears ownership, sets both this language and the
 * global selected language, then resolves saved names through the attribute database and skips any
 * name it cannot find.
 */
using UnityEngine;
using System.Collections.Generic;
using JohJSON;

[System.Serializable]
public class PlayerInfo
{
    public List<GameAttribute> attributes = new List<GameAttribute>();
    public Globalizer.Language language;

    /// <summary>
    /// Adding the same attribute twice keeps a single entry, so the list acts as a set.
    /// </summary>
    public void AquireAttribute(GameAttribute pAttribute)
    {
        if (!attributes.Contains(pAttribute))
        {
            attributes.Add(pAttribute);
        }
    }

    public void ClearAttribute(GameAttribute pAttribute)
    {
        int index = attributes.IndexOf(pAttribute);

        if (index != -1)
        {
            attributes.RemoveAt(index);
        }
    }

    public bool OwnsAttribute(GameAttribute pAttribute)
    {
        return attributes.Contains(pAttribute);
    }

    public int completedMissionCount
    {
        get
        {
            // Counts database missions the player owns; owned missions that are not in the
            // database are not counted.
            int count = 0;

            List<GameAttribute> missions = AttributeDatabase.instance.attributes.FindAll(p => p is Mission);

            foreach (var item in missions)
            {
                if (OwnsAttribute(item))
                {
                    count++;
                }
            }


            return count;
        }
    }

    public bool DoneAllLevels()
    {
        // The mission named DemoMission is excluded, so finishing every other mission is enough;
        // with no missions at all the result is true.
        Mission demoMission = AttributeDatabase.instance.GetAttribute<Mission>("DemoMission");
        List<GameAttribute> missions = AttributeDatabase.instance.attributes.FindAll(p => p is Mission);

        foreach (var item in missions)
        {
            if (item != demoMission && !OwnsAttribute(item))
            {
                Debug.Log("don't have " + item.name);

                return false;
            }
        }

        return true;
    }

    public JSONNode Save(JSONNode node)
    {

        SaveAttributeArray(node["attributes"], attributes);
        SaveMissions(node["missions"], attributes.FindAll(p => p is Mission).ConvertAll<Mission>(p => p as Mission));
        node["language"].asText = language.ToString();

        return node;
    }

    public void Load(JSONNode node)
    {
        attributes.Clear();

        // Passes the default language as the fallback to ToEnum and assigns the result to both
        // this player and the selected language.
        language = Globalizer.selectedLanguage = node["language"].asText.ToEnum<Globalizer.Language>(Globalizer.defaultLanguage);

        LoadAttributeArray(node["attributes"], attributes);
        LoadMissions(node["missions"]);
    }

    private void SaveAttributeArray(JSONNode pOutput, List<GameAttribute> input)
    {

        for (int i = 0; i < input.Count; ++i)
        {
            pOutput[i].asText = input[i].name;
        }
    }

    private void SaveMissions(JSONNode pOutput, List<Mission> input)
    {
        for (int i = 0; i < input.Count; ++i)
        {
            Mission mission = input[i];

            pOutput[i]["name"].asText = mission.name;
            // Written into the same array element as the name, so each entry holds name, extraMile
            // and noCargoDamage.
            mission.Save(pOutput[i]);

        }
    }

    private void LoadMissions(JSONNode pInput)
    {
        for (int i = 0; i < pInput.length; ++i)
        {

            string missionName = pInput[i]["name"].asText;

            // Flags are loaded into the database asset found by name, whether or not the player
            // owns that mission.
            Mission mission = AttributeDatabase.instance.GetAttribute<Mission>(missionName);

            if (mission == null)
                continue;

            mission.Load(pInput[i]);
        }
    }

    private void LoadAttributeArray(JSONNode pInput, List<GameAttribute> output)
    {
        for (int i = 0; i < pInput.length; ++i)
        {
            string attributeName = pInput[i].asText;

            GameAttribute attribute = AttributeDatabase.instance.GetAttribute<GameAttribute>(attributeName);

            if (attribute == null)
                continue;

            output.Add(attribute);
        }
    }
}
