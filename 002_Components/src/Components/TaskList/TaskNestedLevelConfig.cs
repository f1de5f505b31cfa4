/*
 * Asset listing background materials for task names, reused in a cycle by nesting level.
 */
using System.Collections.Generic;
using UnityEngine;
namespace Components.TaskList {
    [CreateAssetMenu(menuName = "NORNERIO/嵌套任务层次配置", fileName = "TaskNestedLevelConfig")]
    public class TaskNestedLevelConfig : ScriptableObject {
        public List<Material> taskNameBGMaterials = new List<Material>();
        
        public Material GetMaterial(int taskNestedLevel) {
            // Example: with three materials, level 4 gives index 1.
            var index = taskNestedLevel % taskNameBGMaterials.Count;
            return taskNameBGMaterials[index];
        }
    }
}
