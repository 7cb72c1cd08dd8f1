/*
 * Builds one puzzle level from an XML text asset chosen by the player's current zone and level,
 * then hands out its shapes wave by wave. Start parses the Level element's children into spawn,
 * platform and line-height data and instantiates cones, gloves and buttons directly. It then
 * creates every listed shape up front, parked and inactive unless the level is a balance level,
 * and instantiates the platforms. At play time SpawnNextShape activates the prebuilt shapes in
 * order and falls back to new random shapes once the list is used up. MarkWaveSpawned and
 * GetNextWaveSpawnCount advance a separate counter, one wave at a time. ResetState destroys what
 * was built, zeroes the counters and runs Start again.
 */
using UnityEngine;
using System.IO;
using System.Collections;
using System.Xml;
using System.Globalization;


public class Level : LevelResetComponent
{
    public GameObject boxingGloveRightPrefab;
    public GameObject boxingGloveLeftPrefab;
    public GameObject boxingGloveUpPrefab;
    public GameObject fishButtonPrefab;
    public GameObject conePrefab;
    public GameObject[] platformPrefabList;

    public int debugZone;
    public int debugLevel;

    /// <summary>
    /// One parsed Shape entry. Size stays "Medium", and rotation and position stay zero, unless the
    /// XML supplies them.
    /// </summary>
    private class SpawnData
    {
        public string name = string.Empty;
        public string size = "Medium";
        public float rotation;
        public Vector3 position = Vector3.zero;
        public bool isCharacterPackShape;
    };

    /// <summary>
    /// Platform placement. position is used only as the x coordinate in SpawnPlatforms, and prefab
    /// is null when no list entry matches Type.
    /// </summary>
    private class PlatformData
    {
        public GameObject prefab;
        public float position;
        public float rotation;
    };

    private ArrayList mFishButtonList = new ArrayList();
    /// <summary>
    /// SpawnData entries in XML order. SpawnNextShape reads rotation from it by mCurrentShapeIndex,
    /// and wave previews index it by mSpawnedShapeCount.
    /// </summary>
    private ArrayList mSpawnListData = new ArrayList();
    /// <summary>
    /// Instantiated shapes, built up front by CreateAllShapes and extended by each fallback random
    /// shape. ResetState destroys everything in it.
    /// </summary>
    private ArrayList mSpawnedShapeList = new ArrayList();
    private ArrayList mPlatformList = new ArrayList();

    /// <summary>
    /// Shapes per wave, from ShapesPerWave or 2 by default. GetNextWaveSpawnCount never returns
    /// more than this while entries remain.
    /// </summary>
    private int mSpawnCountPerWave;
    /// <summary>
    /// Counts shapes handed out one at a time by SpawnNextShape, while mSpawnedShapeCount advances
    /// a whole wave at a time in MarkWaveSpawned. The two are separate counters.
    /// </summary>
    private int mCurrentShapeIndex;
    private int mSpawnedShapeCount;

    /// <summary>
    /// Set by SpawnNextShape and cleared by MarkWaveSpawned.
    /// </summary>
    private bool mNewWaveHasSpawned;

    private float mLowerLineHeight;
    private float mHigherLineHeight;
    private Vector3 mTargetFishPosition = Vector3.zero;

    private bool mIsBalanceLevel;
    private bool mAllShapesCreated;
    private int mCurrentWaveCount;

    /// <summary>
    /// Render layers count down from these starts, so earlier shapes get higher values.
    /// Character-pack shapes use their own range starting at 200.
    /// </summary>
    private int standardLayer = 400;
    private int characterLayer = 200;

    //
    // button level stuff
    //
    float mButtonPercentage = 0;

    /// <summary>
    /// Tears down everything this level built, zeroes the counters and calls Start to rebuild the
    /// level from its XML.
    /// </summary>
    public override void ResetState()
    {
        mTargetFishPosition = Vector3.zero;
        mSpawnCountPerWave = 0;
        mCurrentShapeIndex = 0;
        mSpawnedShapeCount = 0;
        mCurrentWaveCount = 0;

        mNewWaveHasSpawned = false;

        mLowerLineHeight = 0.0f;
        mHigherLineHeight = 0.0f;

        mIsBalanceLevel = false;

        mAllShapesCreated = false;

        // The layer counters go back to their starts so a rebuilt level repeats the same layering.
        standardLayer = 400;
        characterLayer = 200;

        // Shapes are destroyed before the lists are cleared below, because Clear drops the only
        // references kept here.
        foreach (GameObject shape in mSpawnedShapeList)
        {
			Destroy(shape);
        }

        // Cones and platforms get a GameplayEntity component when created, so this pass removes
        // them along with any other GameplayEntity in the scene.
        GameplayEntity[] entities = FindObjectsOfType(typeof(GameplayEntity)) as GameplayEntity[];
        foreach (GameplayEntity entity in entities)
        {
            Destroy(entity.gameObject);
        }

        //
        // button level stuff
        //

        mFishButtonList.Clear();
        mSpawnListData.Clear();
        mSpawnedShapeList.Clear();
        mPlatformList.Clear();


        // Start re-reads the level asset for the current zone and level, so a change made to those
        // in the meantime loads a different level.
        Start();
    }

    void Start()
    {
        // Cleared before parsing, because AddShapeToSpawnList sets it when a BalanceEgg entry is
        // read.
        mIsBalanceLevel = false;

        mSpawnCountPerWave = 2;

        // The debug fields are one-based and 0 means unused, e.g. debugZone 3 selects zone index
        // 2.
        if ( debugZone > 0)
        {
            PlayerData.instance.SetCurrentZone( debugZone - 1);
        }

        if ( debugLevel > 0)
        {
            PlayerData.instance.SetCurrentLevel( debugLevel - 1);
        }

        // A TextAsset must exist at the path built by GetLevelAsset for the bytes read below.
        TextAsset levelAsset = GetLevelAsset();

        MemoryStream ms = new MemoryStream( levelAsset.bytes);
        XmlDocument xmlDocument = new XmlDocument();
        // With no resolver, external DTDs and entities referenced by the level file are not
        // fetched.
        xmlDocument.XmlResolver = null;
        xmlDocument.Load( ms);

        // Only children of a root Level element are read, and unknown element names are ignored.
        foreach (XmlNode docNode in xmlDocument.ChildNodes)
        {
            if ( docNode.Name == "Level")
            {
                foreach (XmlNode levelNode in docNode.ChildNodes)
                {
                    if ( levelNode.Name == "Shape")
                    {
                        AddShapeToSpawnList( levelNode);
                    }
                    else if ( levelNode.Name == "Platform")
                    {
                        AddPlatform( levelNode);
                    }
                    else if ( levelNode.Name == "TargetFish")
                    {
                        SetTargetFishPosition( levelNode);
                    }
                    else if ( levelNode.Name == "LowerLineFish")
                    {
                        SetLowerLineFishHeight( levelNode);
                    }
                    else if ( levelNode.Name == "HigherLineFish")
                    {
                        SetHigherLineFishHeight( levelNode);
                    }
                    else if ( levelNode.Name == "ShapesPerWave")
                    {
                        // Values below 3 are kept and anything else becomes 2, e.g. 1 stays 1 and
                        // 5 becomes 2.
                        mSpawnCountPerWave = int.Parse( levelNode.InnerText) < 3 ? int.Parse( levelNode.InnerText) : 2;
                    }
                    else if ( levelNode.Name == "Cone")
                    {
                        AddCone( levelNode);
                    }
                    else if ( levelNode.Name == "BoxingGlove")
                    {
                        AddBoxingGlove( levelNode);
                    }                    
                    else if ( levelNode.Name == "Button")
                    {
                        AddFishButton( levelNode);
                    }

                }
            }
        }

        // Shapes are built only after parsing ends, because any Shape entry in the file can set
        // mIsBalanceLevel, which CreateShape checks.
        CreateAllShapes();
        SpawnPlatforms();
    }

    public bool IsBalanceLevel()
    {
        return mIsBalanceLevel;
    }

    public bool AreAllShapesCreated()
    {
        return mAllShapesCreated;
    }

    //
    // button level stuff
    //

    private void AddFishButton( XmlNode node)
    {
        // The button is placed from X and Y only, keeping the prefab's z. Missing coordinates stay
        // 0.
        GameObject button = Instantiate( fishButtonPrefab) as GameObject;

        Vector2 position = Vector2.zero;

        foreach (XmlNode propertyNode in node.ChildNodes)
        {
            if ( propertyNode.Name == "X")
            {
                position.x = float.Parse( propertyNode.InnerText, CultureInfo.InvariantCulture);
            }
            else if ( propertyNode.Name == "Y")
            {
                position.y = float.Parse( propertyNode.InnerText, CultureInfo.InvariantCulture);
            }
        }

        button.transform.position = new Vector3( position.x, position.y, button.transform.position.z);

        // Only the FishButton component is kept. IsButtonLevel and the pressed checks depend on
        // this list.
        mFishButtonList.Add( button.GetComponent< FishButton>());
    }

    public bool IsButtonLevel()
    {
        // A level counts as a button level as soon as one Button element has been parsed.
        return mFishButtonList.Count > 0 ? true : false;
    }

    public bool AreAllFishButtonsPressedDown()
    {
        bool bAllButtonDown = true;
        int numButton = mFishButtonList.Count;
        int pressedButtonCount = 0;
        // Each button is first counted as pressed and taken back off when it is not pressed down,
        // which leaves the number of pressed buttons.
        foreach (FishButton button in mFishButtonList)
        {
            pressedButtonCount++;
            if ( !button.IsPressedDown())
            {
                bAllButtonDown = false;
                pressedButtonCount--;
            }
        }

        // The fraction of buttons pressed, stored for GetButtonPercentage, e.g. 2 of 3 pressed
        // gives about 0.67. It is refreshed only when this method runs.
        mButtonPercentage = Mathf.Clamp ((float)pressedButtonCount / (float)numButton, 0, 1);

        return bAllButtonDown;
    }

    public float GetButtonPercentage()
    {
        return mButtonPercentage;
    }

    private void AddCone( XmlNode node)
    {
        GameObject cone = Instantiate( conePrefab) as GameObject;
        // Tagged as a GameplayEntity so that ResetState destroys it.
        cone.AddComponent( typeof( GameplayEntity));
        
        Vector2 position = Vector2.zero;

        foreach (XmlNode propertyNode in node.ChildNodes)
        {
            if ( propertyNode.Name == "X")
            {
                position.x = float.Parse( propertyNode.InnerText, CultureInfo.InvariantCulture);
            }
            else if ( propertyNode.Name == "Y")
            {
                position.y = float.Parse( propertyNode.InnerText, CultureInfo.InvariantCulture);
            }
        }

        // Only x and y come from the XML, and z keeps the prefab's value.
        cone.transform.position = new Vector3( position.x, position.y, cone.transform.position.z);
    }

    private void AddBoxingGlove( XmlNode node)
    {
        // The glove uses the upward prefab and direction when no Direction element is given.
        GameObject prefab = boxingGloveUpPrefab;

        Vector2 position = Vector2.zero;

        BoxingGlove.eDirection direction =  BoxingGlove.eDirection.Up;
        float distance = 0.0f;

        foreach (XmlNode propertyNode in node.ChildNodes)
        {
            if ( propertyNode.Name == "X")
            {
                position.x = float.Parse( propertyNode.InnerText, CultureInfo.InvariantCulture);
            }
            else if ( propertyNode.Name == "Y")
            {
                position.y = float.Parse( propertyNode.InnerText, CultureInfo.InvariantCulture);
            }
            else if ( propertyNode.Name == "Distance")
            {
                distance = float.Parse( propertyNode.InnerText, CultureInfo.InvariantCulture);
            }
            else if ( propertyNode.Name == "Direction")
            {
                // Unrecognised direction text leaves the previous choice in place, and a later
                // Direction element overrides an earlier one.
                if ( propertyNode.InnerText == "Left")
                {
                    direction = BoxingGlove.eDirection.Left;
                    prefab = boxingGloveLeftPrefab;
                }
                else if ( propertyNode.InnerText == "Right")
                {
                    direction = BoxingGlove.eDirection.Right;
                    prefab = boxingGloveRightPrefab;
                }
                else if ( propertyNode.InnerText == "Up")
                {
                    direction = BoxingGlove.eDirection.Up;
                    prefab = boxingGloveUpPrefab;
                }
            }
        }

        GameObject gloveObject = Instantiate( prefab) as GameObject;

        BoxingGlove boxingGlove = gloveObject.GetComponent< BoxingGlove>();

        // Placement goes through BoxingGlove's setters rather than the transform, keeping the
        // prefab's z.
        boxingGlove.SetPosition( new Vector3( position.x, position.y, gloveObject.transform.position.z));
        boxingGlove.SetDirection( direction);
        boxingGlove.SetDistance( distance);

    }

    private void SetTargetFishPosition( XmlNode node)
    {
        // Only x and y are set. z stays as it was, which is zero after ResetState.
        foreach (XmlNode propertyNode in node.ChildNodes)
        {
            if ( propertyNode.Name == "X")
            {
                mTargetFishPosition.x = float.Parse( propertyNode.InnerText, CultureInfo.InvariantCulture);
            }
            else if ( propertyNode.Name == "Y")
            {
                mTargetFishPosition.y = float.Parse( propertyNode.InnerText, CultureInfo.InvariantCulture);
            }
        }
    }

    private void SetLowerLineFishHeight( XmlNode node)
    {
        // The element's whole inner text is parsed as one invariant-culture number, e.g. "2.5".
        mLowerLineHeight = float.Parse( node.InnerText, CultureInfo.InvariantCulture);
    }

    private void SetHigherLineFishHeight( XmlNode node)
    {
        mHigherLineHeight = float.Parse( node.InnerText, CultureInfo.InvariantCulture);
    }

    private void AddPlatform( XmlNode node)
    {
        string type = string.Empty;
        float position = 0.0f;
        float rotation = 0.0f;
        foreach (XmlNode propertyNode in node.ChildNodes)
        {
            if ( propertyNode.Name == "Type")
            {
                type = propertyNode.InnerText;
            }
            else if ( propertyNode.Name == "Position")
            {
                position = float.Parse( propertyNode.InnerText, CultureInfo.InvariantCulture);
            }
            else if ( propertyNode.Name == "Rotation")
            {
                rotation = float.Parse( propertyNode.InnerText, CultureInfo.InvariantCulture);
            }
        }

        // Entries whose Type has fewer than two characters are dropped, and so are entries with no
        // Type at all.
        if ( type.Length > 1)
        {
            PlatformData data = new PlatformData();
            data.prefab = FindPlatformPrefab( type);
            data.position = position;
            data.rotation = rotation;
            mPlatformList.Add( data);
        }
    }

    private void AddShapeToSpawnList( XmlNode node)
    {
        SpawnData data = new SpawnData();

        foreach (XmlNode propertyNode in node.ChildNodes)
        {
            if ( propertyNode.Name == "Type")
            {
                // The XML type can be swapped for a gold or character-pack variant here, so
                // data.name holds the prefab name that is loaded later.
                data.name = SelectShapeFromType( propertyNode.InnerText, ref data.isCharacterPackShape);

                // Any BalanceEgg entry makes the whole level a balance level. That changes shape
                // placement, layering, the target fish and the line heights.
                if ( data.name == "BalanceEgg")
                {
                    mIsBalanceLevel = true;
                }
                

            }
            else if ( propertyNode.Name == "Size")
            {
                data.size = propertyNode.InnerText;
            }
            else if ( propertyNode.Name == "Rotation")
            {
                data.rotation = float.Parse( propertyNode.InnerText, CultureInfo.InvariantCulture);
            }
            else if ( propertyNode.Name == "X")
            {
                data.position.x = float.Parse( propertyNode.InnerText, CultureInfo.InvariantCulture);
            }
            else if ( propertyNode.Name == "Y")
            {
                data.position.y = float.Parse( propertyNode.InnerText, CultureInfo.InvariantCulture);
            }
            else if ( propertyNode.Name == "Character")
            {
                // A Character element marks the shape as character-pack whatever its type, which
                // puts it in the character layer range.
                data.isCharacterPackShape = true;
            }
        }

        mSpawnListData.Add( data);
    }

    private string SelectShapeFromType(string inShapeType, ref bool isCharacterPackShape)
    {
        string shapeType = inShapeType;

        // With the gold pack enabled, Square, Circle and Triangle become gold one time in four. A
        // gold roll takes priority over accessory variants.
        bool isGoldShape = PlayerData.instance.IsGoldPackEnabled() ? Random.Range( 0.0f, 1.0f) < 0.25f : false;

        if ( shapeType == "Square")
        {
            if ( isGoldShape)
            {
                shapeType = "GoldSquare";
            }
            else if (PlayerData.instance.OwnsAccessoriesPack())
            {
                // Integer Random.Range excludes the upper bound, so this yields 0 to 3, and 0
                // keeps the plain square. Each of the three variants and the plain shape has a
                // one-in-four chance.
                switch(Random.Range(0,4))
                {
                case 1:
                    shapeType = "SquareGirly";
                    isCharacterPackShape = true;
                    break;
                case 2:
                    shapeType = "SquarePinkSuit";
                    isCharacterPackShape = true;
                    break;
                case 3:
                    shapeType = "SquareSuitGlasses";
                    isCharacterPackShape = true;
                    break;
                default:
                    break;
                }
            }
        }
        else if ( shapeType == "Circle")
        {
            if ( isGoldShape)
            {
                shapeType = "GoldCircle";
            }
            else if (PlayerData.instance.OwnsAccessoriesPack())
            {
                // Yields 0 or 1, so a plain circle and the nappy variant are equally likely.
                switch(Random.Range(0,2))
                {
                case 1:
                    shapeType = "CircleNappy";
                    isCharacterPackShape = true;
                    break;
                default:
                    break;
                }
            }
        }
        else if ( shapeType == "Triangle")
        {
            if ( isGoldShape)
            {
                shapeType = "GoldTriangle";
            }
        }
        else if ( shapeType == "Hexagon")
        {
            if (PlayerData.instance.OwnsAccessoriesPack())
            {
                // Yields 0 to 2, so the plain hexagon appears one time in three.
                switch(Random.Range(0,3))
                {
                case 1:
                    shapeType = "HexagonGlasses";
                    isCharacterPackShape = true;
                    break;
                case 2:
                    shapeType = "HexagonUncle";
                    isCharacterPackShape = true;
                    break;
                default:
                    break;
                }
            }
        }
        else if ( shapeType == "Rectangle")
        {
            if (PlayerData.instance.OwnsAccessoriesPack())
            {
                // Yields 0 to 6, giving six variants and the plain rectangle one time in seven.
                switch(Random.Range(0,7))
                {
                case 1:
                    shapeType = "RectangleHeadphones";
                    isCharacterPackShape = true;
                    break;
                case 2:
                    shapeType = "RectanglePantsGlasses";
                    isCharacterPackShape = true;
                    break;
                case 3:
                    shapeType = "RectanglePantsRed";
                    isCharacterPackShape = true;
                    break;
                case 4:
                    shapeType = "RectangleArmy";
                    isCharacterPackShape = true;
                    break;
                case 5:
                    shapeType = "RectangleFrank";
                    isCharacterPackShape = true;
                    break;
                case 6:
                    shapeType = "RectangleSpaceman";
                    isCharacterPackShape = true;
                    break;
                default:
                    break;
                }
            }

        }
        else if ( shapeType == "TallRectangle")
        {
            if (PlayerData.instance.OwnsAccessoriesPack())
            {
                switch(Random.Range(0,4))
                {
                case 1:
                    shapeType = "TallRectangleAfro";
                    isCharacterPackShape = true;
                    break;
                case 2:
                    shapeType = "TallRectangleCaveman";
                    isCharacterPackShape = true;
                    break;
                case 3:
                    shapeType = "TallRectanglePirate";
                    isCharacterPackShape = true;
                    break;
                default:
                    break;
                }
            }
        }
        else if ( shapeType == "BalanceCrate")
        {
            {
                // Crate variants are picked without checking pack ownership, and picking one also
                // marks the shape as character-pack.
                switch(Random.Range(0,3))
                {
                case 1:
                    shapeType = "BalanceCrate2";
                    isCharacterPackShape = true;
                    break;
                case 2:
                    shapeType = "BalanceCrate3";
                    isCharacterPackShape = true;
                    break;
                default:
                    break;
                }
            }
        }

        return shapeType;
    }

    private TextAsset GetLevelAsset()
    {
        // The asset name comes from the level number PlayerData gives the current zone and level,
        // e.g. number 12 loads Resources/Levels/Level12.
        int levelIndex = PlayerData.instance.GetLevelNumber(PlayerData.instance.GetCurrentZone(), PlayerData.instance.GetCurrentLevel());

        return Resources.Load( "Levels/Level" + levelIndex, typeof( TextAsset)) as TextAsset;

    }

    private GameObject GetRandomShape()
    {
        string[] shapes ={ "Rectangle", "Square", "Triangle", "Hexagon", "Circle"};
        // Once every listed shape has been handed out, only Rectangle or Square (indices 0 and 1)
        // can be picked. Before that, any of the five can be.
        int randomIndex = Random.Range( 0, IsFinished() ? 2 : shapes.Length);

        return FindShapePrefab( shapes[randomIndex], "Medium");
    }

    private GameObject CreateShape( GameObject inPrefab, SpawnData spawnData, bool isRandom)
    {
        GameObject shapeGameObject = Instantiate( inPrefab) as GameObject;

        // Shapes without a ShapeResizer skip layering and sizing.
        ShapeResizer resizeComponent = shapeGameObject.GetComponent<ShapeResizer>();
        if (resizeComponent != null)
        {
            // Instantiated names carry the prefab name. Any crate therefore drops the standard
            // layer counter to 0, and later standard shapes continue downward from there.
            if (shapeGameObject.name.Contains("Crate"))
            {
                standardLayer = 0;
            }
            // Balance levels leave layers as the prefab has them. Otherwise each shape takes the
            // next lower value from its range, e.g. the first two standard shapes get 400 and 399.
            if (!IsBalanceLevel())
            {
                if (spawnData != null && spawnData.isCharacterPackShape)
                {
                    resizeComponent.SetLayer(characterLayer);
                    characterLayer--;
                }
                else
                {
                    resizeComponent.SetLayer(standardLayer);
                    standardLayer--;
                }
            }
            if (spawnData != null)
            {
                resizeComponent.SetSize(spawnData.size);
            }
            else
            {
                // Fallback random shapes have no spawn data and are sized Medium.
                resizeComponent.SetSize("Medium");
            }
        }

        // On balance levels, shapes are placed straight at their XML position and z rotation.
        // spawnData must be non-null on this path.
        if ( IsBalanceLevel())
        {
            shapeGameObject.transform.position = new Vector3( spawnData.position.x, spawnData.position.y, shapeGameObject.transform.position.z);
            shapeGameObject.transform.rotation = Quaternion.Euler(shapeGameObject.transform.rotation.eulerAngles.x, shapeGameObject.transform.rotation.eulerAngles.y, spawnData.rotation);
        }
        else
        {
            // Other levels park the shape at y 10000, inactive and frozen, until SpawnNextShape
            // activates it.
            shapeGameObject.transform.position = new Vector3( 0.0f, 10000.0f, shapeGameObject.transform.position.z);
            shapeGameObject.active = false;

            ShapeDragComponent dragComponent = shapeGameObject.GetComponent< ShapeDragComponent>();
            dragComponent.Freeze();

            if ( isRandom)
            {
                dragComponent.SetRandom();
            }
        }

        // Added to the list even when created after setup, so ResetState cleans up fallback shapes
        // too.
        mSpawnedShapeList.Add( shapeGameObject);

        return shapeGameObject;
    }

    private void CreateAllShapes()
    {
        foreach (SpawnData spawnData in mSpawnListData)
        {
            GameObject shapePrefab = null;
            bool isRandom = false;

            // A Random entry gets its prefab from GetRandomShape at build time. Since nothing has
            // been handed out yet, any of the five types can be chosen.
            if ( spawnData.name == "Random")
            {
                shapePrefab = GetRandomShape();
                isRandom = true;
            }
            else
            {
                shapePrefab = FindShapePrefab(spawnData.name, spawnData.size);
            }

            // Entries whose prefab cannot be loaded create no shape, so mSpawnedShapeList can end
            // up shorter than mSpawnListData.
            if ( shapePrefab != null)
            {
                CreateShape( shapePrefab, spawnData, isRandom);
            }
        }

        // Set only after every entry has been processed, and reported by AreAllShapesCreated.
        mAllShapesCreated = true;
    }
 
    public GameObject SpawnNextShape()
    {
        GameObject returnShape = null;
        // Prebuilt shapes are handed out in list order until the listed count is reached. After
        // that, or if nothing was built, each call creates a new random Medium shape.
        if ( !IsFinished() && mSpawnedShapeList.Count > 0 && mCurrentShapeIndex < mSpawnedShapeList.Count)
        {
            returnShape = mSpawnedShapeList[ mCurrentShapeIndex] as GameObject;
        }
        else
        {
            returnShape = CreateShape( GetRandomShape(), null, true);
        }

        // Activation undoes the inactive parking done in CreateShape.
        returnShape.active = true;

        ShapeDragComponent dragComponent = returnShape.GetComponent< ShapeDragComponent>();
        if (dragComponent != null)
        {
            if(dragComponent.WasRandomShape()) {
                // Random shapes are turned half the time, by 90, 180 or 270 degrees, since the
                // integer range excludes 4.
                if(Random.Range(0,100) < 50) {
                    dragComponent.SetDefaultRotation(90 * Random.Range(1, 4));
                    dragComponent.SetToDefaultRotation();
                }
            } else {
                // Listed shapes take their rotation from the spawn entry at the same index as the
                // shape being handed out.
                dragComponent.SetDefaultRotation(((SpawnData)mSpawnListData[mCurrentShapeIndex]).rotation);
                dragComponent.SetToDefaultRotation();
            }
        }

        // Advances for fallback shapes too, so IsFinished stays true and later calls keep creating
        // random shapes.
        mCurrentShapeIndex++;
        mNewWaveHasSpawned = true;
        return returnShape;
    }

    public int GetRemainingShapeCount()
    {
        // The count includes the shape just handed out, e.g. 5 built and an index of 2 after two
        // calls gives 4.
        return mSpawnedShapeList.Count - mCurrentShapeIndex + 1;
    }

    public bool GetNextShapeInfo( int inSpawnID, ref string outName, ref float outRotation)
    {
        // Previews entry inSpawnID of the next wave, offset from mSpawnedShapeCount. With 6
        // entries, 4 already counted and waves of 2, IDs 0 and 1 map to entries 4 and 5, and ID 2
        // returns false.
        if (( mSpawnedShapeCount + inSpawnID) < mSpawnListData.Count && inSpawnID < GetNextWaveSpawnCount())
        {
            SpawnData spawnData = mSpawnListData[ mSpawnedShapeCount + inSpawnID] as SpawnData;

            outName = spawnData.name;
            outRotation = spawnData.rotation;
            return true;
        }

        return false;
    }

    private GameObject FindShapePrefab( string inName, string inSize)
    {
        // Loads Resources/Shapes/<name> and returns null when that prefab is missing.
        return Resources.Load( "Shapes/"+inName, typeof( GameObject)) as GameObject;

    }

    private GameObject FindPlatformPrefab( string inName)
    {
        GameObject returnObject = null;
        // The first prefab whose name equals the Type text wins, and no match returns null.
        foreach( GameObject prefab in platformPrefabList)
        {
            if ( prefab.name == inName)
            {
                returnObject = prefab;
                break;
            }
        }

        return returnObject;
    }

    public void MarkWaveSpawned()
    {
        // Advances by the current wave size before clearing the flag. Once all entries are
        // counted, each call adds 1.
        mSpawnedShapeCount += GetNextWaveSpawnCount();
        mNewWaveHasSpawned = false;
        mCurrentWaveCount++;
    }

    public int GetCurrentWaveCount()
    {
        return mCurrentWaveCount;
    }

    public int GetNextWaveSpawnCount()
    {
        // Returns the smaller of the wave size and the entries left, or 1 when none are left, e.g.
        // with 5 entries, 4 counted and waves of 2, it returns 1.
        int returnValue = mSpawnListData.Count - mSpawnedShapeCount;
        if ( returnValue <= 0)
        {
            return 1;
        }

        return mSpawnCountPerWave < returnValue ? mSpawnCountPerWave : returnValue;
    }

    public bool IsFinished()
    {
        // Compares the hand-out index with the number of parsed entries, not with the number of
        // shapes actually built.
        return mCurrentShapeIndex >= mSpawnListData.Count;
    }

    public int GetSpawnedShapeCount()
    {
        return mSpawnedShapeCount;
    }

    public Vector3 GetTargetFishPosition()
    {
        if ( IsBalanceLevel())
        {
            // Balance levels report a point at x 10000 instead of the parsed target.
            return Vector3.right * 10000;
        }

        return mTargetFishPosition;
    }

    public bool GetNewWaveHasSpawned()
    {
        return mNewWaveHasSpawned;
    }

    public int GetTotalShapeCount()
    {
        return mSpawnListData.Count;
    }

    public void SpawnPlatforms()
    {
        foreach( PlatformData platformData in mPlatformList)
        {
            GameObject platform = Instantiate( platformData.prefab) as GameObject;
            platform.AddComponent( typeof( GameplayEntity));
            // Only x comes from the level data. y and z keep the prefab's values, and only the z
            // rotation is replaced.
            platform.transform.position = new Vector3(platformData.position, platform.transform.position.y, platform.transform.position.z);
            platform.transform.rotation = Quaternion.Euler(platform.transform.rotation.eulerAngles.x, platform.transform.rotation.eulerAngles.y, platformData.rotation);
        }
    }
    
    public float GetLowerLineHeight()
    {
        // Button and balance levels return 100000 instead of the parsed height, and
        // GetHigherLineHeight follows the same rule.
        if (!IsButtonLevel() && !IsBalanceLevel())
        {
            return mLowerLineHeight;
        }

        return 100000f;
    }

    public float GetHigherLineHeight()
    {
        if (!IsButtonLevel() && !IsBalanceLevel())
        {
            return mHigherLineHeight;
        }

        return 100000f;
    }
}
