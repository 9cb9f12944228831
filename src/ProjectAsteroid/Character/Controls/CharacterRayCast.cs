/*
 * Spawns marker objects around the character's capsule bounds at startup and casts short rays from
 * them every frame to detect ground below and a ceiling above. Both results are written into the
 * shared CharacterActionsData asset. Awake reads the collider bounds and creates four bottom and
 * four top edge markers. It parents and lists them, then fills in evenly spaced markers along the
 * front-back and left-right lines. The markers stay parented to the character, so they follow it
 * as it moves.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ProjectAsteroid
{
    public class CharacterRayCast : MonoBehaviour
    {
        /// <summary>
        /// Prefab cloned at each ray origin.
        /// </summary>
        [SerializeField]
        private GameObject raycastEdgeSphere;
        [SerializeField]
        private LayerMask layerMaskGround;
        [SerializeField]
        private CharacterActionsData characterActions;

        private CapsuleCollider capsuleCollider;

        /// <summary>
        /// World-space faces of the capsule's bounding box, captured once in Awake, so later
        /// changes to the collider size are not reflected.
        /// </summary>
        private float front;
        private float back;
        private float left;
        private float right;
        private float bottom;
        private float top;

        private float groundDistance;
        private float ceilingDistance;

        /// <summary>
        /// Origins of the downward ground rays.
        /// </summary>
        public List<GameObject> bottomSpheres = new List<GameObject>();
        /// <summary>
        /// Origins of the upward ceiling rays.
        /// </summary>
        public List<GameObject> topSpheres = new List<GameObject>();

        /// <summary>
        /// Order matters: bounds must be read before markers are placed, corner markers must exist
        /// before spacing is measured from them, and spacing must be known before the fill-in
        /// markers are generated.
        /// </summary>
        void Awake()
        {
            GetColliderPositions();

            AddingSpheresBottom(out GameObject bottomFront, out GameObject bottomBack, out GameObject bottomLeft, out GameObject bottomRight);
            AddingSpheresTop(out GameObject topFront, out GameObject topBack, out GameObject topLeft, out GameObject topRight);

            SetSpheresToBottom(bottomFront, bottomBack, bottomLeft, bottomRight);
            SetSpheresToTop(topFront, topBack, topLeft, topRight);

            BottomList(bottomFront, bottomBack, bottomLeft, bottomRight);
            TopList(topBack, topLeft, topRight);

            BottomSpheresMagnitude(bottomFront, bottomBack, bottomLeft, bottomRight, out float bottomBackFront, out float bottomLeftRight);
            float topLeftRight = TopSphereMagnitude(topLeft, topRight);

            GenerateSpheresBottom(bottomBack, bottomLeft, bottomBackFront, bottomLeftRight);
            GenerateSpheresTop(topLeft, topLeftRight);

            AssignRayDistances();
        }

        /// <summary>
        /// Places four markers starting at topLeft and stepping toward +X by a quarter of the
        /// width. With width 1 the offsets are 0, 0.25, 0.5 and 0.75, so the first sits on topLeft
        /// and none reaches topRight.
        /// </summary>
        private void GenerateSpheresTop(GameObject topLeft, float topLeftRight)
        {
            for (int i = 0; i < 4; i++)
            {
                Vector3 topLeftPosition = topLeft.transform.position + Vector3.right * topLeftRight * i;

                GameObject topLeftSphere = CreateEdgeSphere(topLeftPosition);
                topLeftSphere.transform.parent = transform;
                topSpheres.Add(topLeftSphere);
            }
        }

        /// <summary>
        /// Each pass adds one marker on the back-to-front line (+Z) and one on the left-to-right
        /// line (+X), using steps of a sixth of the span. Offsets run from 0 to 5/6, which gives
        /// twelve markers; the i = 0 pair lands on bottomBack and bottomLeft.
        /// </summary>
        private void GenerateSpheresBottom(GameObject bottomBack, GameObject bottomLeft, float bottomBackFront, float bottomLeftRight)
        {
            for (int i = 0; i < 6; i++)
            {
                Vector3 bottomBackPosition = bottomBack.transform.position + Vector3.forward * bottomBackFront * i;
                Vector3 bottomLeftPosition = bottomLeft.transform.position + Vector3.right * bottomLeftRight * i;

                GameObject bottomBackSphere = CreateEdgeSphere(bottomBackPosition);
                GameObject bottomLeftSphere = CreateEdgeSphere(bottomLeftPosition);
                bottomBackSphere.transform.parent = transform;
                bottomLeftSphere.transform.parent = transform;
                bottomSpheres.Add(bottomBackSphere);
                bottomSpheres.Add(bottomLeftSphere);
            }
        }

        /// <summary>
        /// A quarter of the left-right distance, used as the step size in GenerateSpheresTop.
        /// </summary>
        private static float TopSphereMagnitude(GameObject topLeft, GameObject topRight)
        {
            return (topLeft.transform.position - topRight.transform.position).magnitude / 4;
        }

        /// <summary>
        /// Sixths of the front-back and left-right spans; for example, a capsule 0.6 wide gives a
        /// step of 0.1.
        /// </summary>
        private static void BottomSpheresMagnitude(GameObject bottomFront, GameObject bottomBack, GameObject bottomLeft, GameObject bottomRight, out float bottomBackFront, out float bottomLeftRight)
        {
            bottomBackFront = (bottomFront.transform.position - bottomBack.transform.position).magnitude / 6;
            bottomLeftRight = (bottomLeft.transform.position - bottomRight.transform.position).magnitude / 6;
        }

        private void TopList(GameObject topBack, GameObject topLeft, GameObject topRight)
        {
            topSpheres.Add(topBack);
            topSpheres.Add(topLeft);
            topSpheres.Add(topRight);
        }

        private void BottomList(GameObject bottomFront, GameObject bottomBack, GameObject bottomLeft, GameObject bottomRight)
        {
            bottomSpheres.Add(bottomFront);
            bottomSpheres.Add(bottomBack);
            bottomSpheres.Add(bottomLeft);
            bottomSpheres.Add(bottomRight);
        }

        private void SetSpheresToTop(GameObject topFront, GameObject topBack, GameObject topLeft, GameObject topRight)
        {
            topFront.transform.parent = transform;
            topBack.transform.parent = transform;
            topLeft.transform.parent = transform;
            topRight.transform.parent = transform;
        }

        private void SetSpheresToBottom(GameObject bottomFront, GameObject bottomBack, GameObject bottomLeft, GameObject bottomRight)
        {
            bottomFront.transform.parent = transform;
            bottomBack.transform.parent = transform;
            bottomLeft.transform.parent = transform;
            bottomRight.transform.parent = transform;
        }

        private void AddingSpheresTop(out GameObject topFront, out GameObject topBack, out GameObject topLeft, out GameObject topRight)
        {
            // All top markers share one height, 0.38 below the top of the bounds. Front and back
            // sit on the transform's X, and left and right on its Z.
            topFront = CreateEdgeSphere(new Vector3(transform.position.x, top - 0.38f, front));
            topBack = CreateEdgeSphere(new Vector3(transform.position.x, top - 0.38f, back));
            topLeft = CreateEdgeSphere(new Vector3(left, top - 0.38f, transform.position.z));
            topRight = CreateEdgeSphere(new Vector3(right, top - 0.38f, transform.position.z));
        }

        private void AddingSpheresBottom(out GameObject bottomFront, out GameObject bottomBack, out GameObject bottomLeft, out GameObject bottomRight)
        {
            // All bottom markers sit 0.1 above the bottom of the bounds, so the downward rays
            // start slightly inside the capsule's height.
            bottomFront = CreateEdgeSphere(new Vector3(transform.position.x, bottom + 0.1f, front));
            bottomBack = CreateEdgeSphere(new Vector3(transform.position.x, bottom + 0.1f, back));
            bottomLeft = CreateEdgeSphere(new Vector3(left, bottom + 0.1f, transform.position.z));
            bottomRight = CreateEdgeSphere(new Vector3(right, bottom + 0.1f, transform.position.z));
        }

        /// <summary>
        /// Uses axis-aligned world bounds, so front/back are world ±Z and left/right world ±X
        /// whatever the character's rotation. A CapsuleCollider must be on this object, or the
        /// bounds access throws.
        /// </summary>
        void GetColliderPositions()
        {
            capsuleCollider = GetComponent<CapsuleCollider>();

            front = capsuleCollider.bounds.center.z + capsuleCollider.bounds.extents.z;
            back = capsuleCollider.bounds.center.z - capsuleCollider.bounds.extents.z;
            left = capsuleCollider.bounds.center.x - capsuleCollider.bounds.extents.x;
            right = capsuleCollider.bounds.center.x + capsuleCollider.bounds.extents.x;
            bottom = capsuleCollider.bounds.center.y - capsuleCollider.bounds.extents.y;
            top = capsuleCollider.bounds.center.y + capsuleCollider.bounds.extents.y;
        }

        /// <summary>
        /// Read once in Awake, so later changes to these asset values do not change the ray
        /// lengths.
        /// </summary>
        private void AssignRayDistances()
        {
            groundDistance = characterActions.GroundDistance;
            ceilingDistance = characterActions.CeilingDistance;
        }

        /// <summary>
        /// Overwritten every frame, so components reading the asset see the current contact state.
        /// </summary>
        void Update()
        {
            characterActions.IsGrounded = IsGrounded(); 
            characterActions.IsCeiling = IsCeiling();

        }

        /// <summary>
        /// Editor visualisation: a ray is drawn red when it hits anything in range (no layer mask
        /// is applied) and green otherwise.
        /// </summary>
        void OnDrawGizmos()
        {
            foreach (var sphere in bottomSpheres)
            {
                if (Physics.Raycast(sphere.transform.position, -Vector3.up, out _, groundDistance))
                {
                    Debug.DrawRay(sphere.transform.position, -Vector3.up * groundDistance, Color.red);
                }
                else
                {
                    Debug.DrawRay(sphere.transform.position, -Vector3.up * groundDistance, Color.green);
                }
            }

            foreach (var sphere in topSpheres)
            {
                if (Physics.Raycast(sphere.transform.position, +Vector3.up, out _, ceilingDistance))
                {
                    Debug.DrawRay(sphere.transform.position, Vector3.up * ceilingDistance, Color.red);
                }
                else
                {
                    Debug.DrawRay(sphere.transform.position, Vector3.up * ceilingDistance, Color.green);
                }
            }
        }

        #region RayCasting Checks
        /// <summary>
        /// Returns true at the first marker whose downward ray hits the ground mask within
        /// groundDistance; an empty list yields false.
        /// </summary>
        public bool IsGrounded()
        {
            foreach (var sphere in bottomSpheres)
            {
                if (Physics.Raycast(sphere.transform.position, -Vector3.up, out _, groundDistance, layerMaskGround))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Same as IsGrounded, but casting upward from the top markers with ceilingDistance and the
        /// same layer mask.
        /// </summary>
        public bool IsCeiling()
        {
            foreach (var sphere in topSpheres)
            {
                if (Physics.Raycast(sphere.transform.position, Vector3.up, out _, ceilingDistance, layerMaskGround))
                {
                    return true;
                }
            }

            return false;
        }
        #endregion

        /// <summary>
        /// Clones the prefab unrotated at the given world position; callers handle parenting and
        /// listing.
        /// </summary>
        public GameObject CreateEdgeSphere(Vector3 spherePosition)
        {
            return Instantiate(raycastEdgeSphere, spherePosition, Quaternion.identity);
        }
    }
}
