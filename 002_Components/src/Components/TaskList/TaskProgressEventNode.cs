/*
 * Tree node pairing one task progress event with its child nodes; data starts null.
 */
using System.Collections.Generic;

namespace Components.TaskList
{
    public class TaskProgressEventNode
    {
        public Nornerio.CoreData.Events.Extends.Legacy.TaskProgressEvent data = null;
        public List<TaskProgressEventNode> children = new List<TaskProgressEventNode>();
    }
}
