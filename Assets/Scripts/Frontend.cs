using System.IO;
using System.Xml;
using UnityEngine;

public class Frontend : MonoBehaviour, IDialogBoxListener
{
    private Frontend()
    {
    }

    public const int zoneCount = 5;
    public const int levelCount = 10;

    private static Frontend sInstance = null;

    private static ZoneData[] zoneData = new ZoneData[zoneCount];

    public static Frontend instance
    {
        get
        {
            if (sInstance == null)
            {
                GameObject objMan = GameObject.Find("Frontend");
                if (objMan != null)
                {
                    sInstance = (Frontend)objMan.GetComponent("Frontend");
                }
            }
            return sInstance;
        }
    }

    private class ZoneData
    {
        public ZoneData()
        {
        }

        public int mAvailableFish;
        public bool[] mIsButtonLevel = new bool[levelCount];
        public bool[] mIsCrateLevel = new bool[levelCount];
    }

    public GUIScreenManager screenManager;
    public LocalisedTextComponent quitDialogTitle;
    public LocalisedTextComponent quitDialogMessage;

    private void Awake()
    {
    }

    private void Start()
    {
        PlayerData.instance.UpdateVolumeToSettings();

        //reset scene history when the frontend is loaded
        PlayerData.instance.previousLevelNum = 0;

        //find the zones where there are challenge levels
        FindChallengeLevels();

        //register for metrics
        AnalyticsManager.Instance.Init();

        //authenticate for gamecenter
        GameCenter.AuthenticateUser();

        // Start playing the music
        AudioSource audio = GameObject.Find("Music").audio;
        audio.Play();
        audio.volume = PlayerData.instance.GetMusicVolume();
    }

    private void Update()
    {
        if (Input.GetKeyDown("s"))
        {
            Application.CaptureScreenshot("ScreenShot.png");
        }
    }

    public void OnDialogAcceptButtonPressed(int inDialogID)
    {
        Application.Quit();
    }

    public void OnDialogCancelButtonPressed(int inDialogID)
    {
        //don't need to do anything
    }

    public bool IsButtonLevel(int inZoneID, int inLevelID)
    {
        return zoneData[inZoneID].mIsButtonLevel[inLevelID];
    }

    public bool IsCrateLevel(int inZoneID, int inLevelID)
    {
        return zoneData[inZoneID].mIsCrateLevel[inLevelID];
    }

    private static void FindChallengeLevels()
    {
        //go through each zone
        for (int zoneLoop = 0; zoneLoop < zoneCount; zoneLoop++)
        {
            zoneData[zoneLoop] = new ZoneData();
            zoneData[zoneLoop].mAvailableFish = 0;

            //go through all the level of each zone
            for (int levelLoop = 0; levelLoop < levelCount; levelLoop++)
            {
                int actualLevelNum = PlayerData.instance.GetLevelNumber(zoneLoop, levelLoop);

                //load the level file
                TextAsset textXml = Resources.Load("Levels/Level" + actualLevelNum, typeof(TextAsset)) as TextAsset;

                MemoryStream memStream = new MemoryStream(textXml.bytes);

                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(memStream);

                zoneData[zoneLoop].mIsButtonLevel[levelLoop] = false;
                zoneData[zoneLoop].mIsButtonLevel[levelLoop] = false;

                zoneData[zoneLoop].mIsCrateLevel[levelLoop] = false;
                zoneData[zoneLoop].mIsCrateLevel[levelLoop] = false;

                //look to see what special element this level contains
                foreach (XmlNode objectNode in doc.ChildNodes)
                {
                    if (objectNode.Name == "Level")
                    {
                        foreach (XmlNode childNode in objectNode.ChildNodes)
                        {
                            if (childNode.Name == "Button")
                            {
                                zoneData[zoneLoop].mIsButtonLevel[levelLoop] = true;
                                PlayerData.instance.FlagAsChallengeLevel(zoneLoop, levelLoop);
                            }
                            else if (childNode.Name == "BalanceLevel")
                            {
                                zoneData[zoneLoop].mIsCrateLevel[levelLoop] = true;
                                PlayerData.instance.FlagAsChallengeLevel(zoneLoop, levelLoop);
                            }
                        }
                    }
                }

                if (zoneData[zoneLoop].mIsButtonLevel[levelLoop] || zoneData[zoneLoop].mIsCrateLevel[levelLoop])
                {
                    //this was a button or crate level, so only add one fish to the available total
                    zoneData[zoneLoop].mAvailableFish++;
                }
                else if (PlayerData.instance.GetLevelNumber(zoneLoop, levelLoop) != 1 &&
                         PlayerData.instance.GetLevelNumber(zoneLoop, levelLoop) != 2)
                {
                    //this isn't a button level or crate level and it's not the tutorial or the second level...
                    zoneData[zoneLoop].mAvailableFish += 4; //add four fish to the possible total
                }
                else
                {
                    //this is the tutorial level or the 2nd level which only contains 3 fish
                    zoneData[zoneLoop].mAvailableFish += 3; //add 3 fish to the possible total
                }
            }
        }
    }

    public static int GetAvailableFishForZone(int inZoneID)
    {
        if (zoneData[0] == null)
        {
            FindChallengeLevels();
        }
        return zoneData[inZoneID].mAvailableFish;
    }
}
