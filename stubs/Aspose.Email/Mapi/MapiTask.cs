// Stand-in for Aspose.Email's MapiTask (a paid library, not used here): a task.
using System;

namespace Aspose.Email.Mapi
{
    public class MapiTask : MapiItem
    {
        public MapiTask()
        {
            MessageClass = "IPM.Task";
        }

        public DateTime StartDate { get; set; }
        public DateTime DueDate { get; set; }
        public DateTime ReminderTime { get; set; }

        public void Save(string fileName, TaskSaveFormat format)
        {
            SaveItem(fileName);
        }
    }
}
