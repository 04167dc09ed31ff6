using UnityEngine;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

public class meDailyChallengeController : MonoBehaviour
{

    public static meDailyChallengeController instace;

    string dataPath;

    public static meDailyData dailyData;

    /// <summary>
    /// Task Master List which is referred by level Design makes entry of task in this List
    /// </summary>
    public List<meTask> taskMasterList = new List<meTask>();

    /// <summary>
    /// You couldn't use awake or On Enable to execute when you are executing in AutoGenerateTask prefab which is created by prefabe , but As and How we are assigning task from task Manager ,you could 
    /// use it as per requirement
    /// </summary>
    void Awake()
    {
        instace = this;
        dataPath = Application.persistentDataPath + "/DailyData";
        dailyData = new meDailyData();
        initDailyData();
        LoadData();

    }


    /// <summary>
    /// Init the Daily DAta
    /// </summary>
    void initDailyData()
    {
        dailyData.avaliableList = new List<meTask>();
        dailyData.unavaliableList = new List<meTask>();
        dailyData.currentList = new List<meTask>();

    }


    void Start()
    {
        Debug.Log("Avalaible List" + dailyData.avaliableList.Count + " Unavlaible List" + dailyData.unavaliableList.Count + "Current List" + dailyData.currentList.Count);
    }


    /// <summary>
    /// Loads the data.
    /// </summary>
    public void LoadData()
    {
      
        BinaryFormatter binaryFormatter = new BinaryFormatter();
        binaryFormatter.Binder = new DailyDataBinder();
        if (File.Exists(dataPath) && new FileInfo(dataPath).Length > 0)
        {
            FileStream file = File.Open(dataPath, FileMode.Open);
            if(file.Length > 0)
            {
                try
                {
                    dailyData = (meDailyData)binaryFormatter.Deserialize(file);
                }
                catch
                {
                    dailyData = new meDailyData();
                    initDailyData();
                }
                file.Close();
                PrintList();

                Debug.Log("From if part");
                if ( IsListProper()== false)
                {
                    dailyData.avaliableList.Clear();
                    dailyData.avaliableList.AddRange(taskMasterList);

                }
            }
        }
        else
        {
            dailyData.avaliableList.Clear();
            dailyData.avaliableList.AddRange(taskMasterList);
            Debug.Log("From else part");
            PrintList();

        }

    }


	/// <summary>
	/// Is the list proper.
	/// </summary>
	/// <returns><c>true</c>, if list proper was ised, <c>false</c> otherwise.</returns>
    bool IsListProper()
    {
        if (dailyData.avaliableList.Count == 0)
        {
            return false;
        }

        return true;


    }

	/// <summary>
	/// Save Call every time when you know you are updating data in Daily Challange List
	/// </summary>
    public void Save()
    {
          
        BinaryFormatter binaryFormatter = new BinaryFormatter();
        FileStream file = new FileStream(dataPath, FileMode.Create);
        binaryFormatter.Serialize(file, dailyData);
        file.Close();

    }

    void OnApplicationQuit()
    {
        Save();
    }

    private void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            Save();
        }
    }


    void PrintList()
    {
        Debug.Log("Avalaible List" + dailyData.avaliableList.Count + " Unavlaible List" + dailyData.unavaliableList.Count + "Current List" + dailyData.currentList.Count);
    }

    /// <summary>
    /// Only lets the saved daily data types be read back from the file
    /// </summary>
    class DailyDataBinder : SerializationBinder
    {
        static readonly HashSet<Type> allowedTypes = new HashSet<Type>
        {
            typeof(meDailyData),
            typeof(meTask),
            typeof(meTask[]),
            typeof(List<meTask>),
            typeof(DailyTaskName),
            typeof(TaskType),
            typeof(DateTime)
        };

        public override Type BindToType(string assemblyName, string typeName)
        {
            Type type = Type.GetType(typeName + ", " + assemblyName);
            if (type == null || !allowedTypes.Contains(type))
            {
                throw new SerializationException("Unexpected type in daily data: " + typeName);
            }
            return type;
        }
    }

}
