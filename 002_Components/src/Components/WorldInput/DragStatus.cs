/*
 * Value type that tracks one drag from press to release. It keeps the pressed object in a pre-drag
 * state until the mouse moves at least the squared threshold from the press point, then promotes
 * it to the dragged object and records the screen offset between object and cursor. Callers check
 * CanStartDrag on each move, call StartDrag once it returns true, query CalWorldPos or
 * CalWorldOffset while dragging, and call Clear at the end. Because it is a struct, state changes
 * persist only on the variable the methods are called through, not on copies.
 */
using UnityEngine;

namespace Components.WorldInput
{
    /// <summary>
    /// 拖拽状态数据
    /// </summary>
    public struct DragStatus
    {
        /// <summary>
        /// 发生拖拽的位置，原始屏幕空间
        /// </summary>
        public Vector3 startMousePos { private set; readonly get; }
        /// <summary>
        /// 拖拽物体的初始位置，世界空间中的真实位置
        /// </summary>
        public Vector3 startObjPos { private set; readonly get; }

        /// <summary>
        /// 发生拖拽的物体
        /// </summary>
        public MonoBehaviour dragObj { private set; readonly get; }

        /// <summary>
        /// 准备拖拽的物体
        /// </summary>
        private MonoBehaviour preDragObj;

        /// <summary>
        /// 预触发拖拽鼠标所需移动距离的平方
        /// </summary>
        private readonly float preDragPixelSqr;

        /// <summary>
        /// The camera given at construction is used for every later conversion.
        /// </summary>
        private Camera camera;
        /// <summary>
        /// Screen-space vector from the press point to the object's projected position. Its z
        /// carries the object's depth, which ScreenToWorldPoint uses as distance, so the object
        /// keeps its original depth when mouse positions have z of 0.
        /// </summary>
        private Vector3 mousePosOffset;

        /// <summary>
        /// 初始化一个拖拽状态
        /// </summary>
        /// <param name="preDragObj">发起拖拽的物体（拖拽物体将在鼠标合适移动一定距离后由此物体产生）</param>
        /// <param name="dragStartPos">拖拽的初始位置</param>
        /// <param name="camera">相机</param>
        /// <param name="preDragPixelSqr">拖拽距离像素阈值，鼠标距离初始位置在该距离之内则拖拽不会立即生效</param>
        public DragStatus(MonoBehaviour preDragObj,  Vector3 dragStartPos, Camera camera, float preDragPixelSqr)
        {
            this.preDragObj = preDragObj;
            this.startMousePos = dragStartPos;
            this.preDragPixelSqr = preDragPixelSqr;
            this.camera = camera;
            this.dragObj = null;
            // Reads the transform immediately, so a null preDragObj throws here.
            this.startObjPos = preDragObj.transform.position;
            this.mousePosOffset = Vector3.zero;
        }

        /// <summary>
        /// 检查是否可以开始拖拽（鼠标移动超出预拖拽阈值）
        /// </summary>
        public bool CanStartDrag(Vector3 mousePos)
        {
            // Compares in squared pixels: with a threshold of 5 px (25 squared), a move of (3,4)
            // gives exactly 25 and starts the drag.
            return IsPreDragging && (mousePos - startMousePos).sqrMagnitude >= preDragPixelSqr;
        }
        
        /// <summary>
        /// 开始拖拽
        /// </summary>
        public void StartDrag()
        {
            this.dragObj = preDragObj;
            // Clearing preDragObj makes IsPreDragging, and therefore CanStartDrag, false from here
            // on.
            preDragObj = null;
            // Uses the object position captured at construction, not its current position.
            mousePosOffset = camera.WorldToScreenPoint(startObjPos) - startMousePos;
        }

        /// <summary>
        /// 返回拖动物体应该在的世界位置
        /// </summary>
        /// <param name="mousePos">鼠标位置</param>
        public Vector3 CalWorldPos(Vector3 mousePos)
        {
            
            return camera.ScreenToWorldPoint(mousePosOffset + mousePos);
        }

        /// <summary>
        /// 返回相对拖拽物体初始位置的世界偏移量
        /// </summary>
        /// <param name="mousePos">鼠标位置</param>
        public Vector3 CalWorldOffset(Vector3 mousePos)
        {
            // When the mouse is back at the press point this is about zero, because the offset was
            // built from that point.
            return CalWorldPos(mousePos) - startObjPos;
        }
        
        /// <summary>
        /// 是否处于预拖拽阶段（触发了拖拽但是鼠标移动未达阈值）
        /// </summary>
        public bool IsPreDragging => dragObj == null && preDragObj != null;
        
        /// <summary>
        /// 拖拽是否生效中
        /// </summary>
        public bool IsDragging => dragObj != null;

        /// <summary>
        /// 清空拖拽状态
        /// </summary>
        public void Clear()
        {
            // Both phase flags become false; the start positions and the offset are left as they
            // were.
            preDragObj = null;
            dragObj = null;
        }

        /// <summary>
        /// 计算预拖拽像素距离
        /// </summary>
        /// <param name="pixelThreshold">阈值</param>
        public static float CalPreDragPixel(float pixelThreshold = 5)
        {
            // Scales only upward: 720 px height gives 5 px, while 2160 px gives 2×5 = 10 px.
            return (Screen.height <= 1080 ? 1f : Screen.height / 1080f) * pixelThreshold;
        }
        
        /// <summary>
        /// 计算预拖拽像素距离的平方
        /// </summary>
        /// <param name="pixelThreshold">阈值</param>
        public static float CalPreDragPixelSqr(float pixelThreshold = 5)
        {
            float pixel = CalPreDragPixel(pixelThreshold);
            // Squared so callers can compare against sqrMagnitude without a square root; the
            // default 5 at 1440 px height gives about 6.67 px, or about 44.4.
            return pixel * pixel;
        }

        public override string ToString()
        {
            return $"[{IsPreDragging}-{IsDragging}-{dragObj}]";
        }
    }
}
