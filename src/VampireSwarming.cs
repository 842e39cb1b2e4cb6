/*
 * Spawns prefabs on a timer and moves each one in a straight line across the rectangle spanned by
 * StartPosition and EndPosition. A unit is removed once it passes the far end or its object is
 * destroyed elsewhere. Each spawn picks a random prefab, direction, start and end heights, scales
 * and speed. MovingUnit holds a spawned instance and computes its position from wall-clock time
 * since creation.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class VampireSwarming : MonoBehaviour {

    [SerializeField]
    private Vector2 StartPosition;
    [SerializeField]
    private Vector2 EndPosition;

    [Space]
    [SerializeField]
    private float MinScale;
    [SerializeField]
    private float MaxScale;

    [Space]
    [SerializeField]
    private GameObject[] Prefabs;

    [Space]
    [SerializeField]
    private float SpawnCooldown;
    [SerializeField]
    private float MinSpeed;
    [SerializeField]
    private float MaxSpeed;

    /// <summary>
    /// The countdown starts at 0, so the first Update spawns immediately.
    /// </summary>
    float currentCooldown;

    List<MovingUnit> currentlyMovingVampires;

    // Use this for initialization
    void Start() {
        currentlyMovingVampires = new List<MovingUnit>();
    }

    // Update is called once per frame
    void Update() {
        SpawnNewVampIfTime();
        UpdateUnit();
    }

    void SpawnNewVampIfTime() {
        currentCooldown -= Time.deltaTime;
        if (currentCooldown < 0.0f && Prefabs.Length > 0) {
            // Adding to the countdown rather than resetting it keeps the average spacing at
            // SpawnCooldown even when a frame overshoots; at most one unit spawns per frame.
            currentCooldown += SpawnCooldown;
            //Choice of the vampire to spawn
            int indexVamp = UnityEngine.Random.Range(0, Prefabs.Length);
            GameObject vamp = Instantiate(Prefabs[indexVamp], transform.parent);
            //Start the vampire position between the MIN and MAX defined
            Vector2 start, end;
            //Check if the vampire spawn left or right
            if (UnityEngine.Random.Range(0, 10) % 2 == 1) {
                // The y value is drawn separately at each end between the two y bounds, so paths
                // can slope.
                start = new Vector2(StartPosition.x, UnityEngine.Random.Range(StartPosition.y, EndPosition.y));
                end = new Vector2(EndPosition.x, UnityEngine.Random.Range(StartPosition.y, EndPosition.y));
                //invert the sprite
                vamp.transform.Rotate(new Vector3(0, 180, 0));
            } else {
                start = new Vector2(EndPosition.x, UnityEngine.Random.Range(StartPosition.y, EndPosition.y));
                end = new Vector2(StartPosition.x, UnityEngine.Random.Range(StartPosition.y, EndPosition.y));
            }
            float startScale = UnityEngine.Random.Range(MinScale, MaxScale);
            float endScale = UnityEngine.Random.Range(MinScale, MaxScale);
            float speed = UnityEngine.Random.Range(MinSpeed, MaxSpeed);
            MovingUnit mU = new MovingUnit(vamp, start, end, startScale, endScale, speed);
            currentlyMovingVampires.Add(mU);
        }
    }


    void UpdateUnit() {
        List<MovingUnit> toDestroy = new List<MovingUnit>();
        foreach (MovingUnit mU in currentlyMovingVampires) {
            // StillValid is checked first and || short-circuits, so IsFarEnough never reads a
            // destroyed object's transform.
            if (!mU.StillValid() || mU.IsFarEnough()) {
                toDestroy.Add(mU);
            } else {
                mU.UpdateMe();
            }
        }

        // Removal happens after the loop because a List cannot be changed while foreach enumerates
        // it.
        foreach (MovingUnit mU in toDestroy) {
            currentlyMovingVampires.Remove(mU);
            mU.DestroyMe();
        }
    }

    private struct MovingUnit {
        GameObject prefabInstance;
        Vector2 StartPosition;
        Vector2 EndPosition;
        float StartScale;
        float EndScale;
        DateTime startTime;
        float Speed;
        
        public MovingUnit(GameObject instance, Vector2 startPos, Vector2 endPos, float startScale, float endScale, float speed) {
            //Scale needed for sprite
            const float cScale = 90.0f;
            prefabInstance = instance;
            StartPosition = startPos;
            EndPosition = endPos;
            StartScale = startScale;
            EndScale = endScale;
            //To have better scaling
            StartScale *= cScale;
            EndScale *= cScale;
            instance.transform.localScale = new Vector3(StartScale, StartScale);
            instance.transform.localPosition = startPos;
            // Movement is timed from this wall-clock value rather than game time, so
            // Time.timeScale does not affect it.
            startTime = DateTime.Now;
            Speed = speed;
        }

        public void DestroyMe() {
            if(prefabInstance != null) {
                Destroy(prefabInstance);
            }
        }

        public void UpdateMe() {
            // Position is recomputed from the start each frame as start plus unit direction times
            // Speed times elapsed seconds; at speed 50, after 2 seconds the unit is 100 units
            // along its path.
            Vector2 dir = (EndPosition - StartPosition).normalized;
            float diffTime = ((float)DateTime.Now.Subtract(startTime).TotalMilliseconds / 1000);
            Vector2 nP = StartPosition + (dir * Speed * diffTime);
            prefabInstance.transform.localPosition = nP;
        }

        public bool IsFarEnough() {
            //Check if if between start and end
            if (((Vector2)prefabInstance.transform.localPosition - StartPosition).magnitude >
                (EndPosition - StartPosition).magnitude) {
                return true;
            }
            return false;
        }

        public bool StillValid() {
            // Unity's overloaded != treats a destroyed GameObject as null, so this also detects
            // objects destroyed by other code.
            if (prefabInstance != null) {
                return true;
            }
            return false;
        }
    }
}
