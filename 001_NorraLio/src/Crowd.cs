/*
 * Builds a random crowd character from nested part and colour options, and can tint it for a while
 * and then restore it. RandomIt walks the body, torso, pant and shoe tree. It then picks
 * hairstyle, beard, spectacle and jacket options, either by weight or by the fixed type in the
 * parent CostumeConfig. Finally it flags the chosen objects to keep and runs DeleteIt over the
 * face's siblings. ApplyColors must follow RandomIt, because it paints the parts stored in the
 * body, torso, pant and shoes fields, and it cascades its colour choices through a parallel colour
 * tree. ChangeCharacterColor and ChangeCharacterColorToDefault share two parallel lists that save
 * and restore renderer colours.
 */
using System.Collections.Generic;
using UnityEngine;

public class Crowd : MonoBehaviour
{
    /// <summary>
    /// Any asks RandomIt for a weighted random pick, and None enables no hairstyle. The other
    /// values are matched against each HairStyle._Type.
    /// </summary>
    public enum HairstyleType
    {
        Any,
        None,
        Cap1,
        HairStyle1,
        HairStyle2,
        HairStyle3
    }

    public enum BeardType
    {
        Any,
        None,
        Beard1,
        Beard2,
        Beard3
    }

    public enum SpectacleType
    {
        Any,
        None,
        Spectacle1
    }

    /// <summary>
    /// None and Any are listed in the opposite order from the other three enums. So the zero value,
    /// which a field holds by default, is None here and Any in the others.
    /// </summary>
    public enum JacketType
    {
        None,
        Any,
        BomberJacket
    }

    /// <summary>
    /// Root of the part tree. RandomIt picks one entry uniformly, then one torso, pant and shoe
    /// below it. An empty list at any level makes Random.Range return 0, and indexing then throws.
    /// </summary>
    [SerializeField]
    public List<CrowdGos.Body> bodies;
    [SerializeField]
    public List<CrowdColors.Body> bodyColors;
    /// <summary>
    /// RandomIt removes option entries and their colours from these lists in place. The narrowing
    /// therefore carries over to later calls on the same component.
    /// </summary>
    [SerializeField]
    private List<HairStyle> _Hairstyles;
    [SerializeField]
    private List<Beard> _Beards;
    [SerializeField]
    private List<Spectacle> _Spectacles;
    [SerializeField]
    private List<Jacket> _Jackets;

    /// <summary>
    /// Set by RandomIt and read by ApplyColors, which dereferences them. So ApplyColors cannot run
    /// before RandomIt.
    /// </summary>
    private CrowdGos.Body body;
    private CrowdGos.Torso torso;
    private CrowdGos.Pant pant;
    private CrowdGos.Shoes shoes;

    /// <summary>
    /// Parallel to renderers: entry i is the colour that renderer i had before ChangeCharacterColor
    /// tinted it.
    /// </summary>
    private List<Color> colors;
    private List<Renderer> renderers;

    public CrowdGos.Body Body
    {
        get { return body; }
    }

    public CrowdGos.Torso Torso
    {
        get { return torso; }
    }

    public CrowdGos.Pant Pant
    {
        get { return pant; }
    }

    public CrowdGos.Shoes Shoes
    {
        get { return shoes; }
    }

    public void RandomIt()
    {
        // Looked up on this object or an ancestor. Every accessory branch below reads it, so a
        // CostumeConfig must exist there.
        CostumeConfig costumeConfig = GetComponentInParent<CostumeConfig>();

        // Each pick is made from the list owned by the previous pick, so only valid body, torso,
        // pant and shoe combinations are possible.
        body = bodies[Random.Range(0, bodies.Count)];
        torso = body.torso[Random.Range(0, body.torso.Count)];
        pant = torso.pants[Random.Range(0, torso.pants.Count)];
        shoes = pant.shoes[Random.Range(0, pant.shoes.Count)];

        // Collects the chosen parts. Only these get Delete = false at the end of the method.
        List<GameObject> enabledCrowdGos = new List<GameObject>();

        enabledCrowdGos.Add(body.faceGo);
        enabledCrowdGos.Add(body.handGo);
        enabledCrowdGos.Add(torso.go);
        enabledCrowdGos.Add(pant.go);
        enabledCrowdGos.Add(shoes.shoeGo);

        // Zero in every channel, and dividing by 256 keeps it zero. Config colours equal to it
        // count as not set.
        Color defaultColor = new Color(0, 0, 0, 0) / 256.0f;

        // An empty option list skips hairstyles entirely, whatever type the config asks for.
        if (_Hairstyles.Count > 0)
        {
            GameObject hair = null;
            Color hairColor = Color.white;

            if (costumeConfig._Hairstyle._Type == Crowd.HairstyleType.Any)
            {
                foreach (CostumeConfig.Hairstyle head in CrowdManager.Instance.Hairstyles)
                {
                    // Drops every option whose type appears in the CrowdManager hairstyle list, so
                    // Any draws only from types not listed there.
                    _Hairstyles.RemoveAll(item => item._Type == head._Type);
                }
                // Uniform fallback. The weighted loop below replaces it whenever a slot matches.
                int hairIdx = Random.Range(0, _Hairstyles.Count);
                int totalWeight = 0;
                List<int> weights = new List<int>();
                foreach (HairStyle hairStyle in _Hairstyles)
                {
                    weights.Add(hairStyle._Weight);
                    totalWeight += hairStyle._Weight;
                }

                // The integer Random.Range excludes its upper bound, so this draws from 1 to
                // totalWeight. Each option owns the range (cumulative, cumulative + weight]. With
                // weights 3, 1, 2 the total is 6, and a draw of 4 skips (0,3], lands in (3,4] and
                // picks index 1. A zero weight owns an empty range. If all weights are zero,
                // nothing matches and the uniform pick stands.
                int randomIndex = Random.Range(1, totalWeight + 1);
                int cumulativeWeight = 0;
                for (int weightIdx = 0; weightIdx < weights.Count; weightIdx++)
                {
                    if (randomIndex > cumulativeWeight && randomIndex <= cumulativeWeight + weights[weightIdx])
                    {
                        hairIdx = weightIdx;
                        break;
                    }
                    cumulativeWeight += weights[weightIdx];
                }
                hair = _Hairstyles[hairIdx]._Go;
                // An option may have no GameObject. In that case nothing is enabled or coloured
                // for hair.
                if (hair != null)
                {
                    enabledCrowdGos.Add(hair);

                    // Removes, from every hairstyle option and not just the chosen one, each
                    // colour equal to a set colour in the CrowdManager list. This runs before the
                    // random colour pick below, so that pick draws only from what remains.
                    foreach (CostumeConfig.Hairstyle head in CrowdManager.Instance.Hairstyles)
                    {
                        if (head._Color != defaultColor)
                        {
                            foreach (HairStyle item in _Hairstyles)
                            {
                                item._Colors.RemoveAll(col => col.GetComponent<ColorType>().Color == head._Color);
                            }
                        }
                    }

                    // A fixed config colour is applied as given, without being checked against the
                    // option's colour list or the exclusions above.
                    if (costumeConfig._Hairstyle._Color != defaultColor)
                    {
                        hairColor = costumeConfig._Hairstyle._Color;
                    }
                    else
                    {
                        hairColor = _Hairstyles[hairIdx]._Colors[Random.Range(0, _Hairstyles[hairIdx]._Colors.Count)].GetComponent<ColorType>().Color;
                    }

                    // Renderer.material gives this renderer its own material instance, so the tint
                    // does not change other objects that share the material asset.
                    hair.GetComponent<Renderer>().material.color = hairColor;
                }
            }
            else if (costumeConfig._Hairstyle._Type != Crowd.HairstyleType.None)
            {
                // find hair style to enable
                foreach (HairStyle hairStyle in _Hairstyles)
                {
                    // Every option of the requested type is enabled and coloured, not only the
                    // first. No CrowdManager exclusions apply in this branch, and a type with no
                    // match adds nothing.
                    if (hairStyle._Type == costumeConfig._Hairstyle._Type)
                    {
                        enabledCrowdGos.Add(hairStyle._Go);
                        hair = hairStyle._Go;
                        if (costumeConfig._Hairstyle._Color != defaultColor)
                        {
                            hairColor = costumeConfig._Hairstyle._Color;
                        }
                        else
                        {
                            hairColor = hairStyle._Colors[Random.Range(0, hairStyle._Colors.Count)].GetComponent<ColorType>().Color;
                        }
                        hair.GetComponent<Renderer>().material.color = hairColor;
                    }
                }
            }
        }

        // Beards repeat the hairstyle steps using _Beards, CrowdManager.Instance.Beards and the
        // config's _Beard field.
        if (_Beards.Count > 0)
        {
            GameObject beard = null;
            Color beardColor = Color.white;
            if (costumeConfig._Beard._Type == Crowd.BeardType.Any)
            {
                foreach (CostumeConfig.Beard cosBeard in CrowdManager.Instance.Beards)
                {
                    _Beards.RemoveAll(item => item._Type == cosBeard._Type);
                }

                int beardIdx = Random.Range(0, _Beards.Count);
                int totalWeight = 0;
                List<int> weights = new List<int>();
                foreach (Beard beardStyle in _Beards)
                {
                    weights.Add(beardStyle._Weight);
                    totalWeight += beardStyle._Weight;
                }

                // Same weighted draw as for hair. For example, weights 2 and 2 give a total of 4:
                // a draw of 1 or 2 picks index 0, and a draw of 3 or 4 picks index 1.
                int randomIndex = Random.Range(1, totalWeight + 1);
                int cumulativeWeight = 0;
                for (int weightIdx = 0; weightIdx < weights.Count; weightIdx++)
                {
                    if (randomIndex > cumulativeWeight && randomIndex <= cumulativeWeight + weights[weightIdx])
                    {
                        beardIdx = weightIdx;
                        break;
                    }
                    cumulativeWeight += weights[weightIdx];
                }
                beard = _Beards[beardIdx]._Go;
                if (beard != null)
                {
                    enabledCrowdGos.Add(beard);

                    // Colour exclusions use the manager's beard colours and apply to all remaining
                    // beard options.
                    foreach (CostumeConfig.Beard head in CrowdManager.Instance.Beards)
                    {
                        if (head._Color != defaultColor)
                        {
                            foreach (Beard item in _Beards)
                            {
                                item._Colors.RemoveAll(col => col.GetComponent<ColorType>().Color == head._Color);
                            }
                        }
                    }

                    if (costumeConfig._Beard._Color != defaultColor)
                    {
                        beardColor = costumeConfig._Beard._Color;
                    }
                    else
                    {
                        beardColor = _Beards[beardIdx]._Colors[Random.Range(0, _Beards[beardIdx]._Colors.Count)].GetComponent<ColorType>().Color;
                    }

                    beard.GetComponent<Renderer>().material.color = beardColor;
                }
            }
            else if (costumeConfig._Beard._Type != Crowd.BeardType.None)
            {
                // find beard style to enable
                foreach (Beard beardStyle in _Beards)
                {
                    // Every beard option whose type equals the configured type is enabled.
                    if (beardStyle._Type == costumeConfig._Beard._Type)
                    {
                        enabledCrowdGos.Add(beardStyle._Go);
                        beard = beardStyle._Go;
                        if (costumeConfig._Beard._Color != defaultColor)
                        {
                            beardColor = costumeConfig._Beard._Color;
                        }
                        else
                        {
                            beardColor = beardStyle._Colors[Random.Range(0, beardStyle._Colors.Count)].GetComponent<ColorType>().Color;
                        }
                        beard.GetComponent<Renderer>().material.color = beardColor;
                    }
                }
            }
        }

        // Spectacles follow the same pattern with their own lists and config field.
        if (_Spectacles.Count > 0)
        {
            GameObject spectacle = null;
            Color spectacleColor = Color.white;

            if (costumeConfig._Spectacle._Type == Crowd.SpectacleType.Any)
            {
                foreach (CostumeConfig.Spectacle cosSpectacle in CrowdManager.Instance.Spectacles)
                {
                    _Spectacles.RemoveAll(item => item._Type == cosSpectacle._Type);
                }

                int spectacleIdx = Random.Range(0, _Spectacles.Count);
                int totalWeight = 0;
                List<int> weights = new List<int>();
                foreach (Spectacle spectacleStyle in _Spectacles)
                {
                    weights.Add(spectacleStyle._Weight);
                    totalWeight += spectacleStyle._Weight;
                }

                // A draw of 1 to totalWeight selects the spectacle whose cumulative range contains
                // it.
                int randomIndex = Random.Range(1, totalWeight + 1);
                int cumulativeWeight = 0;
                for (int weightIdx = 0; weightIdx < weights.Count; weightIdx++)
                {
                    if (randomIndex > cumulativeWeight && randomIndex <= cumulativeWeight + weights[weightIdx])
                    {
                        spectacleIdx = weightIdx;
                        break;
                    }
                    cumulativeWeight += weights[weightIdx];
                }
                spectacle = _Spectacles[spectacleIdx]._Go;
                if (spectacle != null)
                {
                    enabledCrowdGos.Add(spectacle);

                    foreach (CostumeConfig.Spectacle head in CrowdManager.Instance.Spectacles)
                    {
                        if (head._Color != defaultColor)
                        {
                            // Prunes matching colours from every spectacle option before the
                            // chosen one's colour is drawn.
                            foreach (Spectacle item in _Spectacles)
                            {
                                item._Colors.RemoveAll(col => col.GetComponent<ColorType>().Color == head._Color);
                            }
                        }
                    }

                    if (costumeConfig._Spectacle._Color != defaultColor)
                    {
                        spectacleColor = costumeConfig._Spectacle._Color;
                    }
                    else
                    {
                        spectacleColor = _Spectacles[spectacleIdx]._Colors[Random.Range(0, _Spectacles[spectacleIdx]._Colors.Count)].GetComponent<ColorType>().Color;
                    }

                    spectacle.GetComponent<Renderer>().material.color = spectacleColor;
                }
            }
            else if (costumeConfig._Spectacle._Type != Crowd.SpectacleType.None)
            {
                // find spectacle style to enable
                foreach (Spectacle spectacleStyle in _Spectacles)
                {
                    // Every spectacle option with the configured type is enabled and coloured.
                    if (spectacleStyle._Type == costumeConfig._Spectacle._Type)
                    {
                        enabledCrowdGos.Add(spectacleStyle._Go);
                        spectacle = spectacleStyle._Go;
                        if (costumeConfig._Spectacle._Color != defaultColor)
                        {
                            spectacleColor = costumeConfig._Spectacle._Color;
                        }
                        else
                        {
                            spectacleColor = spectacleStyle._Colors[Random.Range(0, spectacleStyle._Colors.Count)].GetComponent<ColorType>().Color;
                        }
                        spectacle.GetComponent<Renderer>().material.color = spectacleColor;
                    }
                }
            }
        }

        // Jackets follow the same pattern. Because JacketType puts None at zero, a default config
        // value means no jacket is added.
        if (_Jackets.Count > 0)
        {
            GameObject jacket = null;
            Color jacketColor = Color.white;

            if (costumeConfig._Jacket._Type == Crowd.JacketType.Any)
            {
                foreach (CostumeConfig.Jacket cosJacket in CrowdManager.Instance.Jackets)
                {
                    _Jackets.RemoveAll(item => item._Type == cosJacket._Type);
                }

                int jacketIdx = Random.Range(0, _Jackets.Count);
                int totalWeight = 0;
                List<int> weights = new List<int>();
                foreach (Jacket jacketStyle in _Jackets)
                {
                    weights.Add(jacketStyle._Weight);
                    totalWeight += jacketStyle._Weight;
                }

                // Weighted draw over the remaining jacket options, with the uniform jacketIdx as
                // fallback.
                int randomIndex = Random.Range(1, totalWeight + 1);
                int cumulativeWeight = 0;
                for (int weightIdx = 0; weightIdx < weights.Count; weightIdx++)
                {
                    if (randomIndex > cumulativeWeight && randomIndex <= cumulativeWeight + weights[weightIdx])
                    {
                        jacketIdx = weightIdx;
                        break;
                    }
                    cumulativeWeight += weights[weightIdx];
                }
                jacket = _Jackets[jacketIdx]._Go;
                if (jacket != null)
                {
                    enabledCrowdGos.Add(jacket);

                    foreach (CostumeConfig.Jacket head in CrowdManager.Instance.Jackets)
                    {
                        if (head._Color != defaultColor)
                        {
                            foreach (Jacket item in _Jackets)
                            {
                                item._Colors.RemoveAll(col => col.GetComponent<ColorType>().Color == head._Color);
                            }
                        }
                    }

                    if (costumeConfig._Jacket._Color != defaultColor)
                    {
                        jacketColor = costumeConfig._Jacket._Color;
                    }
                    else
                    {
                        jacketColor = _Jackets[jacketIdx]._Colors[Random.Range(0, _Jackets[jacketIdx]._Colors.Count)].GetComponent<ColorType>().Color;
                    }

                    jacket.GetComponent<Renderer>().material.color = jacketColor;
                }
            }
            else if (costumeConfig._Jacket._Type != Crowd.JacketType.None)
            {
                // find jacket style to enable
                foreach (Jacket jacketStyle in _Jackets)
                {
                    // Every jacket option matching the configured type is enabled and coloured.
                    if (jacketStyle._Type == costumeConfig._Jacket._Type)
                    {
                        enabledCrowdGos.Add(jacketStyle._Go);
                        jacket = jacketStyle._Go;
                        if (costumeConfig._Jacket._Color != defaultColor)
                        {
                            jacketColor = costumeConfig._Jacket._Color;
                        }
                        else
                        {
                            jacketColor = jacketStyle._Colors[Random.Range(0, jacketStyle._Colors.Count)].GetComponent<ColorType>().Color;
                        }
                        jacket.GetComponent<Renderer>().material.color = jacketColor;
                    }
                }
            }
        }

        // Each kept part is flagged through the DeleteUnwanted on it or on its nearest ancestor.
        // That component must exist, or the call throws.
        foreach (GameObject go in enabledCrowdGos)
        {
            go.GetComponentInParent<DeleteUnwanted>().Delete = false;
        }

        // All keep flags are set before any DeleteIt call here. Every child of the face's parent,
        // kept or not, then gets DeleteIt, so each child needs its own DeleteUnwanted or
        // GetComponent returns null and the call throws.
        Transform faceParent = body.faceGo.transform.parent;
        for(int i = 0; i < faceParent.childCount; i++)
        {
            faceParent.GetChild(i).GetComponent<DeleteUnwanted>().DeleteIt();
        }
    }

    /// <summary>
    /// Picks a body colour at random, then resolves torso, pant and shoe colours down the colour
    /// tree through the three Get methods, and paints the parts chosen by RandomIt. Each Get method
    /// returns a listed entry, or null when a fixed config colour is not listed for the current
    /// parent.
    /// </summary>
    public void ApplyColors()
    {
        CostumeConfig costumeConfig = GetComponentInParent<CostumeConfig>();

        // Uniform pick. Its torso list bounds the choices for the torso colour.
        CrowdColors.Body bodyColor = bodyColors[Random.Range(0, bodyColors.Count)];
        CrowdColors.Torso torsoColor = GetTorsoColor(costumeConfig, bodyColor);
        // A fixed costume colour that this body colour does not list is applied as given, and the
        // following picks are drawn from a random entry instead.
        CrowdColors.Torso torsoSource = torsoColor ?? bodyColor.torso[Random.Range(0, bodyColor.torso.Count)];
        CrowdColors.Pant pantColor = GetPantColor(costumeConfig, torsoSource);
        // The same fallback repeats one level down, so the shoe lookup always has a pant colour
        // entry to search.
        CrowdColors.Pant pantSource = pantColor ?? torsoSource.pants[Random.Range(0, torsoSource.pants.Count)];
        CrowdColors.Shoes shoeColor = GetShoeColor(costumeConfig, pantSource);

        // Face and hand take the same body colour, read from the ColorType on the colour entry's
        // GameObject.
        body.faceGo.GetComponent<Renderer>().material.color = bodyColor.go.GetComponent<ColorType>().Color;
        body.handGo.GetComponent<Renderer>().material.color = bodyColor.go.GetComponent<ColorType>().Color;
        // A null lookup means the fixed config colour was not listed, so that config colour is
        // painted directly.
        torso.go.GetComponent<Renderer>().material.color = torsoColor != null ? torsoColor.go.GetComponent<ColorType>().Color : costumeConfig._TorsoColor;
        pant.go.GetComponent<Renderer>().material.color = pantColor != null ? pantColor.go.GetComponent<ColorType>().Color : costumeConfig._PantColor;
        shoes.shoeGo.GetComponent<Renderer>().material.color = shoeColor != null ? shoeColor.go.GetComponent<ColorType>().Color : costumeConfig._ShoeColor;
    }

    /// <summary>
    /// Returns the entry matching a fixed torso colour, or null if none matches. When no colour is
    /// fixed, it returns a random entry from those left after removing the manager's torso colours.
    /// </summary>
    private CrowdColors.Torso GetTorsoColor(CostumeConfig costumeConfig_, CrowdColors.Body bodyColor)
    {
        CrowdColors.Torso torsoColor = null;
        Color defaultColor = new Color(0, 0, 0, 0) / 256.0f;
        // A set colour is compared by exact Color equality with each entry's ColorType colour, and
        // the first match wins.
        if (costumeConfig_._TorsoColor != defaultColor)
        {
            foreach (CrowdColors.Torso t in bodyColor.torso)
            {
                if (costumeConfig_._TorsoColor == t.go.GetComponent<ColorType>().Color)
                {
                    return t;
                }
            }
        }
        else
        {
            // A sentinel entry in the manager's list turns the exclusion off. Otherwise every
            // listed colour is removed from bodyColor.torso in place, which also narrows later
            // calls that pick the same body colour.
            if (CrowdManager.Instance.TorsoColors.Contains(defaultColor) == false)
            {
                foreach (Color color in CrowdManager.Instance.TorsoColors)
                {
                    bodyColor.torso.RemoveAll(item => item.go.GetComponent<ColorType>().Color == color);
                }
            }
            // At least one entry must survive the exclusion. With an empty list, Random.Range
            // returns 0 and indexing throws.
            return bodyColor.torso[Random.Range(0, bodyColor.torso.Count)];
        }
        // Reached only when a fixed colour has no match, so the result here is null.
        return torsoColor;
    }

    /// <summary>
    /// Same lookup as GetTorsoColor, one level down, over the pant colours listed under the given
    /// torso colour and the manager's pant colours.
    /// </summary>
    private CrowdColors.Pant GetPantColor(CostumeConfig costumeConfig_, CrowdColors.Torso torsoColor)
    {
        CrowdColors.Pant pantColor = null;
        Color defaultColor = new Color(0, 0, 0, 0) / 256.0f;
        if (costumeConfig_._PantColor != defaultColor)
        {
            foreach (CrowdColors.Pant t in torsoColor.pants)
            {
                if (costumeConfig_._PantColor == t.go.GetComponent<ColorType>().Color)
                {
                    return t;
                }
            }
        }
        else
        {
            // The manager's pant colour list disables exclusion if it holds the sentinel.
            // Otherwise its colours are removed from torsoColor.pants in place.
            if (CrowdManager.Instance.PantColors.Contains(defaultColor) == false)
            {
                foreach (Color color in CrowdManager.Instance.PantColors)
                {
                    torsoColor.pants.RemoveAll(item => item.go.GetComponent<ColorType>().Color == color);
                }
            }
            return torsoColor.pants[Random.Range(0, torsoColor.pants.Count)];
        }
        return pantColor;
    }

    /// <summary>
    /// Same lookup for shoes, searching the given pant colour's shoe list and excluding the
    /// manager's shoe colours when no colour is fixed.
    /// </summary>
    private CrowdColors.Shoes GetShoeColor(CostumeConfig costumeConfig_, CrowdColors.Pant pantColor)
    {
        CrowdColors.Shoes shoeColor = null;
        Color defaultColor = new Color(0, 0, 0, 0) / 256.0f;
        if (costumeConfig_._ShoeColor != defaultColor)
        {
            foreach (CrowdColors.Shoes t in pantColor.shoes)
            {
                if (costumeConfig_._ShoeColor == t.go.GetComponent<ColorType>().Color)
                {
                    return t;
                }
            }
        }
        else
        {
            if (CrowdManager.Instance.ShoeColors.Contains(defaultColor) == false)
            {
                foreach (Color color in CrowdManager.Instance.ShoeColors)
                {
                    pantColor.shoes.RemoveAll(item => item.go.GetComponent<ColorType>().Color == color);
                }
            }

            // Returns null only on the fixed-colour path when nothing matches. This path picks
            // from whatever survives the exclusion.
            return pantColor.shoes[Random.Range(0, pantColor.shoes.Count)];
        }
        return shoeColor;
    }


    /// <summary>
    /// Tints the character one colour and records what it replaced, so
    /// ChangeCharacterColorToDefault can restore it. Each call starts new lists, so a second call
    /// before restoring saves the colours current at that moment.
    /// </summary>
    public void ChangeCharacterColor(Color color_)
    {
        colors = new List<Color>();
        renderers = new List<Renderer>();

        // Child 0 of this object holds the parts. The loop starts at 1, so that holder's own first
        // child is left untouched.
        GameObject parent = gameObject.transform.GetChild(0).gameObject;
        for (int i = 1; i < parent.transform.childCount; i++)
        {
            // Only the first renderer in each child's subtree is tinted. A renderer whose object
            // carries HolderInstance is neither tinted nor recorded.
            Renderer rend = parent.transform.GetChild(i).GetComponentInChildren<Renderer>();
            if (rend != null && rend.gameObject.GetComponent<HolderInstance>() == null)
            {
                colors.Add(rend.material.color);
                rend.material.color = color_;
                renderers.Add(rend);
            }
        }
    }

    /// <summary>
    /// Restores by index from the two parallel lists. ChangeCharacterColor must have run first, or
    /// renderers is null.
    /// </summary>
    public void ChangeCharacterColorToDefault()
    {
        for (int i = 0; i < renderers.Count; i++)
        {
            renderers[i].material.color = colors[i];
        }
    }

    void Update()
    {
    }

    /// <summary>
    /// Part tree: choosing a body limits the torsos, a torso limits the pants, and a pant limits
    /// the shoes.
    /// </summary>
    public class CrowdGos
    {
        [System.Serializable]
        public class Body
        {
            public GameObject faceGo;
            public GameObject handGo;
            public List<Torso> torso;
        }

        [System.Serializable]
        public class Torso
        {
            public GameObject go;
            public List<Pant> pants;
        }

        [System.Serializable]
        public class Pant
        {
            public GameObject go;
            public List<Shoes> shoes;
        }

        [System.Serializable]
        public class Shoes
        {
            public GameObject shoeGo;
        }
    }

    /// <summary>
    /// Colour tree parallel to the part tree. Each level's go carries a ColorType whose Color is
    /// both painted and compared against config colours.
    /// </summary>
    public class CrowdColors
    {
        [System.Serializable]
        public class Body
        {
            public GameObject go;
            public List<Torso> torso;
        }

        [System.Serializable]
        public class Torso
        {
            public GameObject go;
            public List<Pant> pants;
        }

        [System.Serializable]
        public class Pant
        {
            public GameObject go;
            public List<Shoes> shoes;
        }

        [System.Serializable]
        public class Shoes
        {
            public GameObject go;
        }
    }

    /// <summary>
    /// _Weight is the option's share in the weighted pick. _Colors holds GameObjects carrying
    /// ColorType, and a colour is drawn from them when the config fixes none.
    /// </summary>
    [System.Serializable]
    public class HairStyle
    {
        [SerializeField]
        public HairstyleType _Type;
        [SerializeField]
        public int _Weight;
        [SerializeField]
        public GameObject _Go;
        [SerializeField]
        public List<GameObject> _Colors;
    }

    /// <summary>
    /// Same shape as HairStyle, typed by BeardType.
    /// </summary>
    [System.Serializable]
    public class Beard
    {
        [SerializeField]
        public BeardType _Type;
        [SerializeField]
        public int _Weight;
        [SerializeField]
        public GameObject _Go;
        [SerializeField]
        public List<GameObject> _Colors;
    }

    /// <summary>
    /// Same shape as HairStyle, typed by SpectacleType.
    /// </summary>
    [System.Serializable]
    public class Spectacle
    {
        [SerializeField]
        public SpectacleType _Type;
        [SerializeField]
        public int _Weight;
        [SerializeField]
        public GameObject _Go;
        [SerializeField]
        public List<GameObject> _Colors;
    }

    /// <summary>
    /// Same shape as HairStyle, typed by JacketType, whose zero value is None.
    /// </summary>
    [System.Serializable]
    public class Jacket
    {
        [SerializeField]
        public JacketType _Type;
        [SerializeField]
        public int _Weight;
        [SerializeField]
        public GameObject _Go;
        [SerializeField]
        public List<GameObject> _Colors;
    }
}
