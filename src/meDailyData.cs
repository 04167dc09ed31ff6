using System;
using System.Collections.Generic;

[Serializable]
public class meDailyData
{
    public List<meTask> avaliableList;

    /// <summary>
    /// After all checks goes to CurrentList in dcOperation manager chests which are claimed are put back in unavaliable list and which are not claimed will put with isTaskClaimed = false; isTaskCompleted = false;
    /// </summary>
    public List<meTask> unavaliableList;

    /// <summary>
    /// CurrentList is the list bring displayed in UI
    /// </summary>
    public List<meTask> currentList;
   
    
}
