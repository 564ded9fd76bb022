/*
 * Drags a pivot object by touch and lets it glide and settle once the finger lifts.
 * performMovement parents the pivot under this controller, moves the controller to the touch point
 * on the enabled axes and records the world-space change per call. setLimit derives head and tail
 * bounds from the pivot's child positions. While no finger touches the screen, FixedUpdate eases
 * that change toward zero, applies it to the pivot, and pulls the pivot back toward a bound once
 * the next step would pass it. All state goes through the instance field, which Awake points at
 * this component.
 */
using System;
using UnityEngine;

namespace PelraVio
{
    public class DragController : MonoBehaviour
    {
        /// <summary>
        /// Set to this in Awake; every method reads and writes state through it.
        /// </summary>
        private DragController instance;
        private GameObject itemsPivot;
        /// <summary>
        /// Smooth time in seconds for the X glide and the X bound return.
        /// </summary>
        protected float decelerateDuration;
        /// <summary>
        /// SmoothDamp velocity for X, shared by the delta ease and the X bound return.
        /// </summary>
        private float dampVelocity;
        /// <summary>
        /// Y counterpart, shared by the Y delta ease and the Y bound return.
        /// </summary>
        private float dampVelocityY;
        /// <summary>
        /// World-space change of the controller from the last performMovement, reused as the
        /// per-step glide.
        /// </summary>
        private Vector2 delta;
        private Vector3 preWorldPosition;
        private bool moveX, moveY;
        /// <summary>
        /// Bounds the pivot is pulled back to: head is the lower value on each axis and tail the
        /// upper, as FixedUpdate compares them.
        /// </summary>
        private Vector3? limitHead;
        private Vector3? limitTail;
        private Vector2 paddingHead, paddingTail;

        private void Awake()
        {
            instance = this;
            itemsPivot = null;
            decelerateDuration = 0.5f;
            limitHead = null; limitTail = null;
        }
        // Start is called before the first frame update
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }

        private void FixedUpdate()
        {
            // Decelerate Damping
            if (Input.touchCount == 0 && instance.itemsPivot != null)
            {
                // Snap residues that Approximately treats as zero, so the glide ends and the != 0
                // checks stop easing.
                if (Mathf.Approximately(delta.x, 0)) delta.x = 0;
                if (Mathf.Approximately(delta.y, 0)) delta.y = 0;

                // Ease delta toward zero with a max speed of 0.5 per second; X and Y keep separate
                // velocities.
                if (moveX && delta.x != 0)
                    delta.x = Mathf.SmoothDamp(delta.x, 0, ref dampVelocity, decelerateDuration, 0.5f);
                if (moveY && delta.y != 0)
                    delta.y = Mathf.SmoothDamp(delta.y, 0, ref dampVelocityY, decelerateDuration, 0.5f);
                // update marks a crossed bound, in which case newPosition replaces the glide for
                // this step.
                bool update = false;
                Vector2 newPosition = instance.itemsPivot.transform.position;

                if (moveX)
                {
                    // limitHead and limitTail must be set whenever moveX or moveY is true, since
                    // .Value is read here. Example: head x 0, pivot x 0.2, delta -0.5 gives -0.3 <
                    // 0, so the pivot eases toward 0 instead of moving by delta.
                    if (instance.itemsPivot.transform.position.x + delta.x < instance.limitHead.Value.x)
                    {
                        newPosition.x = Mathf.SmoothDamp(newPosition.x, instance.limitHead.Value.x, ref dampVelocity, decelerateDuration, 0.5f);
                        update = true;
                    }
                    else if (instance.itemsPivot.transform.position.x + delta.x > instance.limitTail.Value.x)
                    {
                        newPosition.x = Mathf.SmoothDamp(newPosition.x, instance.limitTail.Value.x, ref dampVelocity, decelerateDuration, 0.5f);
                        update = true;
                    }
                }
                if (moveY)
                {
                    if (instance.itemsPivot.transform.position.y + delta.y < instance.limitHead.Value.y)
                    {
                        // The Y return uses a fixed 0.1 s smooth time with no speed cap, so it
                        // settles faster than the X return.
                        newPosition.y = Mathf.SmoothDamp(newPosition.y, instance.limitHead.Value.y, ref dampVelocityY, 0.1f);
                        update = true;
                    }
                    else if (instance.itemsPivot.transform.position.y + delta.y > instance.limitTail.Value.y)
                    {
                        newPosition.y = Mathf.SmoothDamp(newPosition.y, instance.limitTail.Value.y, ref dampVelocityY, 0.1f);
                        update = true;
                    }
                }
                // With no bound crossed both axes move by delta; with one crossed only newPosition
                // is applied, so the other axis skips its glide this step. Assigning a Vector2
                // sets z to 0.
                if (!update)
                    instance.itemsPivot.transform.position = new Vector2(instance.itemsPivot.transform.position.x + delta.x, instance.itemsPivot.transform.position.y + delta.y);
                else
                    instance.itemsPivot.transform.position = newPosition;
            }
        }

        /// <summary>
        /// Set a itemsPivot use this component.
        /// </summary>
        /// <param name="moveX">default to false</param>
        /// <param name="moveY">default to false</param>
        public void performMovement(GameObject itemsPivot, Vector3 touchPosition, bool? moveX = null, bool? moveY = null, Vector3? limitHead = null, Vector3? limitTail = null)
        {
            // Called on each drag step; a different pivot passed here replaces the one held
            // before.
            instance.itemsPivot = itemsPivot;
            // itemsPivot extends this component to be a child
            if (itemsPivot.transform.parent == null || itemsPivot.transform.parent.gameObject != instance.gameObject)
            {
                // On first attach the controller jumps to the touch point and preWorldPosition
                // matches it, so the first delta is zero.
                instance.transform.position = Camera.main.ScreenToWorldPoint(touchPosition);
                itemsPivot.transform.parent = instance.transform;
                instance.preWorldPosition = instance.transform.position;
            }
            // Null keeps the previous axis setting; both start false.
            if (moveX != null)
                instance.moveX = (bool)moveX;
            if (moveY != null)
                instance.moveY = (bool)moveY;
            // Calculate delta movement of *this* by ScreenToWorldPoint, which can also be applied on children objects such as label.
            Vector3 newWorldPosition = instance.transform.position;
            if (instance.moveX)
                newWorldPosition.x = Camera.main.ScreenToWorldPoint(touchPosition).x;
            if (instance.moveY)
                newWorldPosition.y = Camera.main.ScreenToWorldPoint(touchPosition).y;
            instance.transform.position = newWorldPosition;
            // Example: controller x 2.0, touch maps to x 2.3 with only moveX on, so delta is (0.3,
            // 0, 0) and FixedUpdate later reuses it for the glide.
            instance.delta = newWorldPosition - instance.preWorldPosition;
            instance.preWorldPosition = newWorldPosition;
            // Limits always has to be set in front
            if (instance.limitHead == null && limitHead != null)
                instance.limitHead = limitHead;
            if (instance.limitTail == null && limitTail != null)
                instance.limitTail = limitTail;
        }

        /// <summary>
        /// Set both X and Y limits at the same time, might fail at edge cases.
        /// </summary>
        public void setLimit(GameObject itemsPivot, int numOfRemaindingItems, bool limitX, bool limitY)
        {
            // GetComponentsInChildren includes the pivot's own Transform at index 0, and deeper
            // descendants count too.
            Transform[] allTransform = itemsPivot.GetComponentsInChildren<Transform>();
            if (allTransform != null && allTransform.Length > 0)
            {
                // Head is the pivot's current position; tail is head plus the absolute offset to a
                // chosen child, so tail is never below head on a limited axis.
                instance.limitHead = itemsPivot.transform.position;
                if (limitX)
                {
                    instance.moveX = true;
                    // Example: 10 transforms and numOfRemaindingItems 3 pick index 7, so tail x is
                    // head x plus the absolute x distance from head to that child. With too few
                    // transforms the last one is used.
                    if (allTransform.Length > numOfRemaindingItems)
                        instance.limitTail = instance.limitHead.Value + new Vector3(Math.Abs((allTransform[allTransform.Length - numOfRemaindingItems].position - instance.limitHead.Value).x), 0, 0);
                    else
                        instance.limitTail = instance.limitHead.Value + new Vector3(Math.Abs((allTransform[allTransform.Length - 1].position - instance.limitHead.Value).x), 0, 0);
                }
                if (limitY)
                {
                    instance.moveY = true;
                    // With both axes limited the Y offset is added onto the X tail, so tail
                    // carries both offsets.
                    if (allTransform.Length > numOfRemaindingItems)
                        instance.limitTail = (limitX ? instance.limitTail.Value : instance.limitHead.Value) + new Vector3(0, Math.Abs((allTransform[allTransform.Length - numOfRemaindingItems].position - instance.limitHead.Value).y), 0);
                    else
                        instance.limitTail = (limitX ? instance.limitTail.Value : instance.limitHead.Value) + new Vector3(0, Math.Abs((allTransform[allTransform.Length - 1].position - instance.limitHead.Value).y), 0);
                }
            }
        }

        /// <summary>
        /// Only unparents; itemsPivot stays referenced, so FixedUpdate keeps gliding and clamping
        /// it after the finger lifts.
        /// </summary>
        public void release(GameObject itemsPivot)
        {
            itemsPivot.transform.parent = null;
        }

        /// <summary>
        /// will not exec in release version.
        /// </summary>
        private void OnDrawGizmos()
        {
            // Draws unit cubes at the head (blue) and tail (red) bounds once they are set.
            Gizmos.color = Color.blue;
            if (limitHead != null)
                Gizmos.DrawCube(limitHead.Value, new Vector3(1, 1, 1));
            Gizmos.color = Color.red;
            if (limitTail != null)
                Gizmos.DrawCube(limitTail.Value, new Vector3(1, 1, 1));
        }
    }
}
