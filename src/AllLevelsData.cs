/*
 * Loads level definitions from XML and hands out per-level values through static fields. On Start
 * the document is read from the persistent-data file when present, otherwise from the bundled
 * "LevelData" resource. Once loaded, the ready flag is set and the total level count is read from
 * the root element. GetMyLeveldata then refills the level fields and stop times from one leveldata
 * node, so it must only run after loading has finished.
 */
using UnityEngine;
using System.Xml;
using System.Collections.Generic;

public class AllLevelsData : MonoBehaviour {

    public static string APP_PERSISTENT_PATH = Application.persistentDataPath + "/LevelData.xml"; 
	public static bool GameIsReadyToplay = false;
	internal static XmlDocument xmlDoc;
    public static int TrainTotalLevels = 0;
    public static int LevelStops;
    public static int MaxRewards;
    public static int MaxXp;
    public static int TotalMyLevelTime=0;
    public static List<int> StopTimes = new  List<int>();
   
	// Use this for initialization
	void Start () {
		loadXmlData ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public static int themeNum;

    void loadXmlData() {
        // A file that is missing, that fails to parse, or whose root attributes fail in xmlReady
        // all fall back to the bundled copy, because xmlReady runs inside the try.
        if(System.IO.File.Exists(APP_PERSISTENT_PATH))
        {
            try
            {
                xmlDoc = new XmlDocument();
                xmlDoc.Load(APP_PERSISTENT_PATH);
                xmlReady(); 
                
            }
            catch (System.Exception)
            {
                readLocalData();
            }
         }
            else
            {
                readLocalData();
            }
    }
    
	
	void readLocalData(){
        xmlDoc = new XmlDocument();
        TextAsset localXml = (TextAsset)Resources.Load("LevelData");
		xmlDoc.LoadXml (localXml.text);
		xmlReady ();
	}
	
	void xmlReady(){
		GameIsReadyToplay = true;
        print("xml ready ...");
        countLevels();
	}


    void countLevels() {
        XmlNode node = xmlDoc.SelectSingleNode("tsleveldata");
        TrainTotalLevels = int.Parse(node.Attributes.GetNamedItem("totallevels").Value); 
        print("xml ready ...  " + TrainTotalLevels);
    }

    public static void GetMyLeveldata(int levelNumber)
    {
        // Level numbers are 1-based, so level 1 reads the first leveldata node.
        XmlNode node = xmlDoc.SelectNodes("tsleveldata/leveldata")[levelNumber - 1];
        
        // Clearing first keeps repeated calls from adding to the previous level's stop times or
        // total.
        StopTimes.Clear();
		TotalMyLevelTime=0;
        
        LevelStops =  int.Parse(node.Attributes.GetNamedItem("numStop").Value);
        MaxRewards = int.Parse(node.Attributes.GetNamedItem("maxrewards").Value);
        MaxXp = int.Parse(node.Attributes.GetNamedItem("xptoearn").Value);
        themeNum = int.Parse(node.Attributes.GetNamedItem("themeNum").Value);

         
		// stationtime holds underscore-separated seconds, for example numStop 3 and "30_45_60"
		// give StopTimes 30, 45, 60 and TotalMyLevelTime 135.
		for (int i = 0; i < LevelStops; i++) {
             StopTimes.Add(int.Parse(node.Attributes.GetNamedItem("stationtime").Value.Split('_')[i]));
			TotalMyLevelTime+=StopTimes[i];
             
        }

        Debug.Log (LevelStops+" : " + MaxRewards + " : " + MaxXp + " : " +TotalMyLevelTime);
    }
}
