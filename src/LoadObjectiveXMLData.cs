using UnityEngine;
using System.Xml;
using System.Xml.Serialization;

public class LoadObjectiveXMLData : MonoBehaviour {

	//Load database from XML
	public static int LoadFromXml(string levelName, string objectiveName){
		int objectiveValue = 0;
		XmlDocument xmlDoc = new XmlDocument(); // xmlDoc is the new xml document.
		xmlDoc.XmlResolver = null;
		TextAsset textAsset = (TextAsset)Resources.Load("Objectives"); // Load XML file from Resources folder. This is also used for the localisation of the game.
		xmlDoc.LoadXml(textAsset.text); // load the file.
		XmlNodeList levelsList = xmlDoc.GetElementsByTagName(levelName); // array of the level nodes.
		
		foreach (XmlNode levelInfo in levelsList){
			XmlNodeList levelcontent = levelInfo.ChildNodes;
			
			foreach (XmlNode element in levelcontent){
				if(element.Name == objectiveName){
					objectiveValue = int.Parse(element.InnerText); // this is the text.
				}
			}
		}
		return objectiveValue;
	}
	  
	//Load database from XML
	public static string ObjectiveDescription(string xmlName, int objectiveId, string language){
		string objectiveDescri = string.Empty;
		string nameObjective = "objective_Id_" + objectiveId.ToString();
		
		//Texts XML file
		XmlDocument xmlDoc = new XmlDocument(); // xmlDoc is the new xml document.
		xmlDoc.XmlResolver = null;
		TextAsset textAsset = (TextAsset)Resources.Load(xmlName); // Load XML file from Resources folder. This is also used for the localisation of the game.
		xmlDoc.LoadXml(textAsset.text); // load the file.
		XmlNodeList ObjectiveList = xmlDoc.GetElementsByTagName(nameObjective); // array of the level nodes.
		
		foreach (XmlNode content in ObjectiveList){
			XmlNodeList objectivecontent = content.ChildNodes;
			
			foreach (XmlNode element in objectivecontent){
				if(element.Name == language){
					objectiveDescri = element.InnerText; // this is the text.
				}
			}
		}
		return objectiveDescri;
	}
	

	//Load database from XML
	public static string ButtonName(string xmlName, string buttonName, string language){
		string myButtonName = string.Empty;
		
		//Texts XML file
		XmlDocument xmlDoc = new XmlDocument(); // xmlDoc is the new xml document.
		xmlDoc.XmlResolver = null;
		TextAsset textAsset = (TextAsset)Resources.Load(xmlName); // Load XML file from Resources folder. This is also used for the localisation of the game.
		xmlDoc.LoadXml(textAsset.text); // load the file.
		XmlNodeList ObjectiveList = xmlDoc.GetElementsByTagName(buttonName); // array of the level nodes.
		
		foreach (XmlNode content in ObjectiveList){
			XmlNodeList objectivecontent = content.ChildNodes;
			
			foreach (XmlNode element in objectivecontent){
				if(element.Name == language){
					myButtonName = element.InnerText; // this is the text.
				}
			}
		}
		return myButtonName;
	}

	public static string ImageLinks(string contentName, string imageRatio){
		return ButtonName("BasicTexts", contentName, imageRatio);
	}
	
	public static string UrlName(string contentName){
		return ButtonName("BasicTexts", contentName, "url");
	}

}
