/*
 * Builds an endless cart track from pooled section prefabs and turns it into distance-keyed
 * position curves and rotation tables. TrackBlock owns the pool for one prefab, lends and takes
 * back its instances, and merges their avoid grids. TrackManagement picks each next block by world
 * type and joins it end to end with the last live section. It rebuilds the curves after every push
 * or pop. AdvanceCart keeps a fixed stretch of track ahead of the cart, and changes between
 * regular worlds pass through a portal world.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;


/// <summary>
/// Inspector-set description of one section prefab plus its runtime pool; GenerateInstances must
/// run before the other pool methods, because it creates BlockInstances and InUse.
/// </summary>
[System.Serializable]
public class TrackBlock
{
    public string Name;

    /// <summary>
    /// Order matters: ChangeToRandomWorld draws candidates only from values 1 to 3 (Fire, Ice,
    /// Space), so adding or moving members changes which worlds can be picked.
    /// </summary>
    public enum WorldType { Start, Fire, Ice, Space, Tutorial, FirePortal, IcePortal, SpacePortal };

    public WorldType world;
	
	public Transform BlockPrefab;
	/// <summary>
	/// The block stays out of selection until TotalTraveled reaches this distance.
	/// </summary>
	public float distanceBeforeAvadiable;
	public bool Reversable;
	
	public bool Disabled;
    /// <summary>
    /// GetPartsOfWorldType skips blocks where this is zero, which keeps CheckOutBlock from
    /// returning null on that path.
    /// </summary>
    public int BlocksFree()
    {
        int free = 0;
        foreach (bool b in InUse)
        {
            if (!b)
            {
                ++free;
            }
        }

        return free;
    }

    public Transform[] BlockInstances;
    private bool[] InUse;

    /// <summary>
    /// OR of the nine-slot avoid grids of every instance's DodgeObjects; GenerateInstances only
    /// ever sets entries to true.
    /// </summary>
    private bool[] CombinedAvoid = new bool[9];
	
	public bool[] GetCombinedAvoid()
	{
		return CombinedAvoid;
	}

    /// <summary>
    /// Starts at a random slot and walks the pool circularly, so with three instances and rnd = 2
    /// it tries slots 2, 0 and 1. The first free slot is marked in use, activated and returned, or
    /// null comes back when all are out.
    /// </summary>
    public Transform CheckOutBlock()
    {
        int rnd = Random.Range(0, BlockInstances.Length);
        for (int i = 0; i < BlockInstances.Length; i++)
        {
            int slot = (rnd + i) % BlockInstances.Length;
            if (!InUse[slot])
            {
                InUse[slot] = true;
                BlockInstances[slot].gameObject.SetActive(true);
                return BlockInstances[slot];
            }
        }
        
        return null;
    }
    /// <summary>
    /// Transforms not in this pool are ignored, which lets ReturnBlockToPool offer a block to every
    /// TrackBlock.
    /// </summary>
    public void CheckInBlock(Transform block)
    {
        for (int i = 0; i < BlockInstances.Length; i++)
        {
            if (BlockInstances[i] == block)
            {
                InUse[i] = false;
                block.gameObject.SetActive(false);
            }
        }
    }

    private void CaculateCombinedAvoid(Transform t)
    {
         DodgeObject[] dodgers= t.GetComponentsInChildren<DodgeObject>();
         foreach (DodgeObject d in dodgers)
         {
             for (int i = 0; i < 9; i++)
             {
                 if (d.AvoidGrid[i])
                     CombinedAvoid[i] = true;
             }
         }
    }

    /// <summary>
    /// Counts the nine slots flagged in both grids; this is the sort key that orders candidates by
    /// overlap with the previous block.
    /// </summary>
    public int AlignedSlots(bool[] avoidGrid)
    {
        int aligned = 0;

        for (int s = 0; s < 9; s++)
        {
            if (avoidGrid[s] && CombinedAvoid[s])
            {
                aligned++;
            }
        }

        return aligned;
    }

    /// <summary>
    /// Replaces the pool with count new instances at the origin, and Start blocks always get one.
    /// For reversable blocks every odd instance is flipped with its dodgers, so with two instances
    /// one runs each way. Each instance computes its track and adds its avoid slots before the
    /// whole pool is deactivated.
    /// </summary>
    public void GenerateInstances(int count)
    {
        if (world == WorldType.Start)
        {
            count = 1;
        }

        BlockInstances = new Transform[count];
        InUse = new bool[count];

        for (int i = 0; i < count; i++)
        {
			BlockInstances[i] = Transform.Instantiate(BlockPrefab, Vector3.zero, Quaternion.identity);

			TrackSection section = BlockInstances[i].GetComponentInChildren<TrackSection>();
			if (Reversable)
			{
				if (i%2 == 1)
				{
					section.Reverse = !section.Reverse;
					//reverse dodgers
					DodgeObject[] dodgers = BlockInstances[i].GetComponentsInChildren<DodgeObject>();
					foreach (DodgeObject d in dodgers)
						d.SetReverse();
				}
			}
            section.CalcTrack();
            CaculateCombinedAvoid(BlockInstances[i]);
        }

        foreach (Transform T in BlockInstances)
        {
            T.gameObject.SetActive(false);
        }
    }


}

public class TrackManagement : MonoBehaviour
{
    /// <summary>
    /// Flat list built in Start from the six inspector arrays; every lookup by world type filters
    /// it.
    /// </summary>
    private List<TrackBlock> TrackSections = new List<TrackBlock>();

    [Space(50)]
    public float CartTrackPosition = 0.4f;
    /// <summary>
    /// Target length for the initial build in Start and ResetTrack, and the base of the lookahead
    /// in AdvanceCart.
    /// </summary>
    private float AmountOfTrackRenderer = 500;
	/// <summary>
	/// Distance a regular world lasts once ChangeToRandomWorld starts it.
	/// </summary>
	public float ChangeWorldAfter = 150;
	public int TrackBlockInstanceCount = 2;

    /// <summary>
    /// Parallel with LiveTrackSections, oldest first: a push appends to both lists and a pop
    /// removes index 0 from both.
    /// </summary>
    public List<Transform> LiveBlocks = new List<Transform>();
    public List<TrackSection> LiveTrackSections = new List<TrackSection>();

    private static TrackManagement inst;

    /// <summary>
    /// Holds whichever instance ran Awake last.
    /// </summary>
    public static TrackManagement Instance
    {
        get
        {
            return inst;
        }        
    }

    [Space(5)]
    public TrackBlock[] IntroTrackSections;

    [Space(5)]
    public TrackBlock[] TutorialTrackSections;

    [Space(5)]
    public TrackBlock[] PortalTrackSections;

    [Space(5)]
    public TrackBlock[] SpaceTrackSections;

    [Space(5)]
    public TrackBlock[] IceTrackSections;

    [Space(5)]
    public TrackBlock[] FireTrackSections;


    public bool forceTutorial;

    public TrackBlock.WorldType CurrentWorld;

    public  TrackBlock.WorldType NextWorld;
	public TrackBlock.WorldType PreviousWorld;
	

    /// <summary>
    /// Each pushed section subtracts its length; GetNextWorldBlock changes world once this drops
    /// below zero.
    /// </summary>
    public float distanceLeftInWorld;

    /// <summary>
    /// Never wrapped, unlike CurrentTrackDistance, so it can gate blocks by
    /// distanceBeforeAvadiable.
    /// </summary>
    public float TotalTraveled;

    private int BlocksPlaced;

    public void SetTrackRenderAmount(float f)
    {
        AmountOfTrackRenderer = f;
    }

    /// <summary>
    /// Cart distance from the start of the oldest live section, wrapped into the range from zero to
    /// CurrentTrackTotalLength.
    /// </summary>
    public float CurrentTrackDistance;
	public float CurrentTrackTotalLength;

    public AnimationCurve XCurve;

    public AnimationCurve YCurve;

    public AnimationCurve ZCurve;



    public Keyframe[] xKey;

    public Keyframe[] yKey;

    public Keyframe[] zKey;

    /// <summary>
    /// RotationDistances and trackRotations are parallel, one entry per track point in distance
    /// order.
    /// </summary>
    public float[] RotationDistances;

    public Quaternion[] trackRotations;

	/// <summary>
	/// Start distance of each live section along the joined track.
	/// </summary>
	public float[] TrackDistances;
	
    void Awake()
    {
        inst = this;

		
    }
	
	/// <summary>
	/// Pushing stops after 100 tries, because a null block from GetNextWorldBlock adds no length
	/// and the loop would otherwise never end.
	/// </summary>
	public void Start()
	{
		TrackSections.AddRange(IntroTrackSections);
		TrackSections.AddRange(TutorialTrackSections);
		TrackSections.AddRange(PortalTrackSections);
		TrackSections.AddRange(SpaceTrackSections);
		TrackSections.AddRange(IceTrackSections);
		TrackSections.AddRange(FireTrackSections);


        foreach (TrackBlock trackblock in TrackSections)
        {
            trackblock.GenerateInstances(TrackBlockInstanceCount);
        }


        int pushes = 0;
        while (CurrentTrackTotalLength < AmountOfTrackRenderer)
        {
            if (++pushes > 100)
            {
                Debug.LogError("Limit Reached");
                break;
            }
            PushTrackSection(GetNextWorldBlock());
        }
    }

    /// <summary>
    /// Rebuilds from scratch: every pooled instance, including live ones, is destroyed and the
    /// pools are regenerated before the track is refilled. The stored tutorial flag chooses between
    /// starting in Space with 30 units left and forcing the tutorial first.
    /// </summary>
    public void ResetTrack()
    {
        HintScreen.ActiveScreens = new List<HintScreen>();
        CartTrackPosition = 0.4f;
        ChangeWorldAfter = 150;
        
        if (PlayerPrefsSecure.GetInt("tutorial") == 1)
        {
			forceTutorial = false;
			firstUpdate = false;
			distanceLeftInWorld = 30;
			CurrentWorld = TrackBlock.WorldType.Space;
			NextWorld = TrackBlock.WorldType.Space;
			PreviousWorld = TrackBlock.WorldType.Space;
		}
		else
		{
			firstUpdate = true;
			forceTutorial = true;
			CurrentWorld = TrackBlock.WorldType.Tutorial;
			NextWorld = TrackBlock.WorldType.Tutorial;
			PreviousWorld = TrackBlock.WorldType.Start;
			distanceLeftInWorld = 0;
		}
			
		    
			
			
			
        TotalTraveled = 0;
        BlocksPlaced = 0;
        CurrentTrackDistance = 0;
        CurrentTrackTotalLength = 0;
		
		
		// Set after the branch, so firstUpdate is true in both cases and ChangeToRandomWorld's
		// first pick settles on Space.
		firstUpdate = true;
		
		foreach (TrackBlock trackblock in TrackSections)
        {
            for (int i = 0; i < trackblock.BlockInstances.Length; i++)
            {
                Destroy(trackblock.BlockInstances[i].gameObject);
            }      
        }

        LiveBlocks = new List<Transform>();
        LiveTrackSections = new List<TrackSection>();
        RotationDistances = null;
        trackRotations = null;
        TrackDistances = null;



        XCurve = new AnimationCurve();
        YCurve = new AnimationCurve();
        ZCurve = new AnimationCurve();

        foreach (TrackBlock trackblock in TrackSections)
        {
            trackblock.GenerateInstances(TrackBlockInstanceCount);
        }


        int pushes = 0;
        CurrentTrackTotalLength = 0;
        while (CurrentTrackTotalLength < AmountOfTrackRenderer)
        {
            if (++pushes > 100)
            {
                break;
            }
            PushTrackSection(GetNextWorldBlock());
        }
    }

    private float CameraTrail;

    public void SetCameraTrailAmount(float CT)
    {
        CameraTrail = CT;
    }

    private int counter = 0;

    private TrackBlock.WorldType NewWorld;

    /// <summary>
    /// Returns the next block to push, or null when the current world has no usable block.
    /// </summary>
    public TrackBlock GetNextWorldBlock()
    {
        if (forceTutorial)
        {
            // Since counter only grows, this runs on every call with forceTutorial set: it queues
            // Tutorial blocks for 30 units with Space lined up after them.
            counter++;

            if (counter >= 1)
            {
                CurrentWorld = TrackBlock.WorldType.Tutorial;

                NextWorld = TrackBlock.WorldType.Space;
                NewWorld = TrackBlock.WorldType.Space;
                PreviousWorld = TrackBlock.WorldType.Space;
                distanceLeftInWorld = 30;

                forceTutorial = false;
            }
            
           
        }

        // The very first block is the first usable Start block; indexing [0] throws if none is
        // free or unlocked.
        if (BlocksPlaced == 0)
        {
            

            return GetPartsOfWorldType(TrackBlock.WorldType.Start)[0];
        }
        if (distanceLeftInWorld < 0)
        {
            ChangeToRandomWorld();
            
        }
        List<TrackBlock> AllBlocks = GetPartsOfWorldType(CurrentWorld);

        int rnd = Random.Range(0, AllBlocks.Count);

        // LastBlock is a position in the sorted list, not a block. Shifting by 1 to Count − 1
        // modulo Count gives another index when Count > 1: Count 4, rnd 2 and shift 3 give 1. With
        // Count 1 the result stays 0.
        if (LastBlock == rnd && AllBlocks.Count != 0)
            rnd = (rnd + Random.Range(1, AllBlocks.Count)) % AllBlocks.Count;
           
        
        
        if (0 < AllBlocks.Count)
        {
            LastBlock = rnd;
            return AllBlocks[rnd];
        }
        return null;



    }
    private int LastBlock = -1;

    /// <summary>
    /// Commits the world chosen earlier and tells the sky, ambient and game state. PreviousWorld
    /// becomes this world, so the next random pick excludes it.
    /// </summary>
    public void EnterNewWorld()
    {
        SkyboxManager.Instance.ChangeSkyTo(NextWorld);
        AmbientManager.Instance.UpdateAmbient(NextWorld);
		PreviousWorld = NextWorld;
        CurrentWorld = NextWorld;
        GameState.Instance.TriggerWorldChange(CurrentWorld.ToString());
        
    }
	


    /// <summary>
    /// From a regular world it stores a destination in NextWorld and makes the current world's
    /// portal current with zero distance left. The next pushed portal block drives the distance
    /// negative, and the following call, seeing a portal, switches to NextWorld. Example: in Fire,
    /// candidate Ice gives CurrentWorld FirePortal; one portal block later CurrentWorld is Ice with
    /// ChangeWorldAfter units left.
    /// </summary>
    public void ChangeToRandomWorld()
    {
        distanceLeftInWorld = ChangeWorldAfter;

        int counttype = System.Enum.GetValues(typeof(TrackBlock.WorldType)).Length;

        bool changed = false;


        if (CurrentWorld == TrackBlock.WorldType.IcePortal || CurrentWorld == TrackBlock.WorldType.SpacePortal || CurrentWorld == TrackBlock.WorldType.FirePortal)
        {
            
            NewWorld = NextWorld;

        }
        else
        {

            // Bounded, so with no other usable world the change keeps the world chosen last.
            int tries = 0;
            while (changed == false && ++tries <= 100)
            {

                // With eight enum values this is Random.Range(1, 4), exclusive at the top, so
                // Fire, Ice or Space; the candidate needs usable blocks and must differ from
                // PreviousWorld.
                TrackBlock.WorldType candidate = (TrackBlock.WorldType)Random.Range(1, counttype - 4);

                if (GetPartsOfWorldType(candidate).Count > 0 && candidate != PreviousWorld)
                {
                    if (forceTutorial == false)
                    {


                        // The first pick after a reset ignores the candidate and settles on Space,
                        // updating sky and ambient directly since no portal is used.
                        if (firstUpdate)
                        {
                            CurrentWorld = TrackBlock.WorldType.Space;

                            NextWorld = TrackBlock.WorldType.Space;
                            NewWorld = TrackBlock.WorldType.Space;
                            PreviousWorld = TrackBlock.WorldType.Space;
                            firstUpdate = false;
                            SkyboxManager.Instance.ChangeSkyTo(NextWorld);
                            AmbientManager.Instance.UpdateAmbient(NextWorld);

                        }
                        else
                        {
                            NextWorld = candidate;
                            
                            // From Tutorial none of these match, so NewWorld keeps the value it
                            // already held.
                            if (CurrentWorld == TrackBlock.WorldType.Space)
                            {
                                NewWorld = TrackBlock.WorldType.SpacePortal;
                            }

                            if (CurrentWorld == TrackBlock.WorldType.Fire)
                            {
                                NewWorld = TrackBlock.WorldType.FirePortal;
                            }

                            if (CurrentWorld == TrackBlock.WorldType.Ice)
                            {
                                NewWorld = TrackBlock.WorldType.IcePortal;
                            }

                            distanceLeftInWorld = 0;

                        }
                    }

                    changed = true;
                }
            }
        
        
        }


        if (GetPartsOfWorldType(NewWorld).Count > 0)
        {
            CurrentWorld = NewWorld;
        }
        else if (CurrentWorld == TrackBlock.WorldType.Start)
        {
            CurrentWorld = TrackBlock.WorldType.Tutorial;
        }



        int lengh = System.Enum.GetValues(typeof(TrackBlock.WorldType)).Length;
        int times = 0;

        // Falls back to Space when NewWorld has no usable blocks or is Start; the cap at the enum
        // length stops the loop if Space has none either.
        while (GetPartsOfWorldType(NewWorld).Count == 0 || NewWorld == TrackBlock.WorldType.Start)
        {
            if (times == lengh)
            {
                break;
            }
            NewWorld = TrackBlock.WorldType.Space;
            times++;
        }

        // CurrentWorld always ends as NewWorld after the fallback.
        CurrentWorld = NewWorld;
    }

    /// <summary>
    /// Keeps blocks of the given world that have a free instance, are unlocked by TotalTraveled and
    /// are not disabled. It then sorts them so those sharing the fewest avoid slots with the last
    /// pushed block come first; List.Sort is unstable, so ties can come in any order.
    /// </summary>
    private List<TrackBlock> GetPartsOfWorldType(TrackBlock.WorldType wt)
    {
        List<TrackBlock> blktype = new List<TrackBlock>();

        foreach (TrackBlock t in TrackSections)
        {
            if (t.world == wt && t.BlocksFree() > 0 && t.distanceBeforeAvadiable <= TotalTraveled && t.Disabled == false)
            {
                blktype.Add(t);
            }
        }

		blktype.Sort(SortByAvoidanceCompatiblity);
		
        return blktype;
    }

	/// <summary>
	/// Static so the static comparer can read it; PushTrackSection sets it to the combined grid of
	/// the block just pushed.
	/// </summary>
	static bool[] LastAvoid = new bool[9];
	
	private static int SortByAvoidanceCompatiblity(TrackBlock o1, TrackBlock o2)
	{
		return o1.AlignedSlots(LastAvoid)-o2.AlignedSlots(LastAvoid);
	}
	
    /// <summary>
    /// TB must have a free instance, because a null from CheckOutBlock is dereferenced below.
    /// </summary>
    public void PushTrackSection(TrackBlock TB)
    {
        if (TB == null)
        {
            return;
        }
        Transform newBlock = TB.CheckOutBlock();


        BlocksPlaced++;

        TrackSection TS = newBlock.GetComponentInChildren<TrackSection>();

        CurrentTrackTotalLength += TS.GetLength();

        distanceLeftInWorld -= TS.GetLength();

        
        if (LiveBlocks.Count > 0)
        {
            

            // Removes the section's own start rotation and applies the previous section's end
            // rotation, so the new start faces the way the old end leaves.
            Quaternion newRotation = Quaternion.Inverse(TS.GetStartRotation()) * newBlock.rotation;

            newBlock.rotation = LiveTrackSections[LiveTrackSections.Count - 1].GetEndRotation() * newRotation;



            // Keeps only the yaw: forward is flattened onto the XZ plane and LookAt uses world up,
            // so pitch and roll are dropped.
            LockTransformToFlat(newBlock);



            // Measured after rotating, so this offset moves the block until its start point sits
            // on the previous end point.
            Vector3 FixedPosition = newBlock.position - TS.GetStartPosition();

            newBlock.position = LiveTrackSections[LiveTrackSections.Count - 1].GetEndPosition() + FixedPosition;
        }
        LiveBlocks.Add(newBlock);
        LiveTrackSections.Add(TS);
		
		LastAvoid = TB.GetCombinedAvoid();

        UpdateTrack();
    }

    private int masterPointCount()
    {
        int count = 0;
        foreach (TrackSection T in LiveTrackSections)
        {
            count += T.GetTrackPointCount();
        }
        return count;
    }

    private float CaculateLengthAtStartOfSection(int section)
    {
        float length = 0;
        for (int i = 0; i < section; i++)
        {
            length += LiveTrackSections[i].GetLength();
        }
        return length;
    }

    /// <summary>
    /// Each point's key time is its section's start distance plus its distance inside that section:
    /// with sections of 20 and 30, a point 5 units into the second gets time 25. Each start
    /// distance is summed again from zero, so the cost grows with the square of the section count.
    /// </summary>
    public void UpdateTrack()
    {
        int count = masterPointCount();

        int index = 0;

        xKey = new Keyframe[count];
        yKey = new Keyframe[count];
        zKey = new Keyframe[count];

        RotationDistances = new float[count];
        trackRotations = new Quaternion[count];
		
		HighestPCount = count;
		
        TrackDistances = new float[LiveTrackSections.Count];



        // Recomputed from the live sections, replacing the running total PushTrackSection kept.
        CurrentTrackTotalLength = 0;
        foreach (TrackSection T in LiveTrackSections)
        {
            CurrentTrackTotalLength += T.GetLength();
        }

        for (int i = 0; i < LiveTrackSections.Count; i++)
        {
            TrackDistances[i] = CaculateLengthAtStartOfSection(i);

            for (int p = 0; p < LiveTrackSections[i].GetTrackPointCount(); p++)
            {
                RotationDistances[index] = TrackDistances[i] + LiveTrackSections[i].GetDistanceAt(p);
                trackRotations[index] = LiveTrackSections[i].GetRotation(p);
                Vector3 vp = LiveTrackSections[i].GetV3at(p);
                xKey[index].time = LiveTrackSections[i].GetDistanceAt(p) + TrackDistances[i];
                yKey[index].time = LiveTrackSections[i].GetDistanceAt(p) + TrackDistances[i];
                zKey[index].time = LiveTrackSections[i].GetDistanceAt(p) + TrackDistances[i];
                xKey[index].value = vp.x;
                yKey[index].value = vp.y;
                zKey[index].value = vp.z;

                index++;
            }
        }

        XCurve.keys = xKey;
        YCurve.keys = yKey;
        ZCurve.keys = zKey;

        WeldRotations();
        SmoothCurves();
    }

    private void SmoothCurves()
    {
        for (int i = 0; i < XCurve.length; i++)
        {
            // Recomputes each key's tangents from its neighbours, so the curve bends smoothly
            // through section joins.
            XCurve.SmoothTangents(i, 0);
            YCurve.SmoothTangents(i, 0);
            ZCurve.SmoothTangents(i, 0);
        }
    }

    /// <summary>
    /// Where two consecutive points share a distance, both get the halfway rotation, so
    /// CartRotation does not snap at that point.
    /// </summary>
    private void WeldRotations()
    {
        for (int i = 0; i < RotationDistances.Length - 1; i++)
        {
            if (RotationDistances[i] == RotationDistances[i+1])
            {
                Quaternion MidWay = Quaternion.Slerp(trackRotations[i], trackRotations[i+1], 0.5f);
                trackRotations[i] = MidWay;
                trackRotations[i+1] = MidWay;
            }
        }
    }

    private void LockTransformToFlat(Transform t)
    {
        Vector3 forward = t.forward;
        forward = new Vector3(forward.x, 0, forward.z);
        t.LookAt(t.position + forward);
    }

    /// <summary>
    /// Dropping the oldest section shifts every distance down by its length, so the cart distance
    /// drops by the same amount and the cart stays on the same spot.
    /// </summary>
    private void PopTrackSection()
    {
        CurrentTrackDistance -= LiveTrackSections[0].GetLength();
        ReturnBlockToPool(LiveBlocks[0]);
        LiveTrackSections.RemoveAt(0);
        LiveBlocks.RemoveAt(0);
        UpdateTrack();
    }

    public void ReturnBlockToPool(Transform block)
    {
        foreach (TrackBlock t in TrackSections)
        {
            t.CheckInBlock(block);
        }
    }

    #region curves


	private int HighestPCount;
    
    #endregion

    /// <summary>
    /// Example with the defaults and a total of 500: a cart at 210 gives 210 + 300 = 510 &gt; 500,
    /// so one section is pushed. The oldest section is popped once the cart is more than 5 units
    /// past its end. Each call does at most one push and one pop.
    /// </summary>
    public void AdvanceCart(float Distance)
    {
        TotalTraveled += Distance;
        CurrentTrackDistance += Distance;
        CurrentTrackDistance = Mathf.Repeat(CurrentTrackDistance, CurrentTrackTotalLength);
        if (CurrentTrackDistance+(AmountOfTrackRenderer*(1-CartTrackPosition)) > CurrentTrackTotalLength)
        {
            PushTrackSection(GetNextWorldBlock());
        }
        if (CurrentTrackDistance > LiveTrackSections[0].GetLength()+5)
        {
            PopTrackSection();
        }
    }

    /// <summary>
    /// A positive Offset reads the curve ahead of the cart, a negative one behind it.
    /// </summary>
    public Vector3 CartPosition(float Offset = 0)
    {
        return new Vector3(XCurve.Evaluate(CurrentTrackDistance + Offset), YCurve.Evaluate(CurrentTrackDistance + Offset), ZCurve.Evaluate(CurrentTrackDistance + Offset));
    }

    /// <summary>
    /// Finds the first point p at or past the target and blends from trackRotations[p] toward p −
    /// 1. Example: points at 10 and 12 with a target of 11.5 give −0.5 / −2 = 0.25, three quarters
    /// of the way from 10 to 12. Targets past the last point, or at or before the first point,
    /// raise index errors and return identity.
    /// </summary>
    public Quaternion CartRotation(float Offset = 0)
    {
        int p = 0;
        while (p < RotationDistances.Length)
        {
            try
            {

                while (CurrentTrackDistance + Offset > RotationDistances[p])
                {
                    ++p;
                }
            }
            catch (System.IndexOutOfRangeException)
            {
                break;
            }
            try
            {

                float percent = (CurrentTrackDistance + Offset - RotationDistances[p]) /
                                (RotationDistances[p - 1] - RotationDistances[p]);

                return Quaternion.Lerp(trackRotations[p], trackRotations[p - 1], percent);
            }
            catch (System.Exception)
            {
                return Quaternion.identity;
            }
        }
		
        return Quaternion.identity;
    }

    /// <summary>
    /// In play mode draws the live curves as magenta spheres every 0.2 units joined by lines; the
    /// first line starts at the world origin.
    /// </summary>
    void OnDrawGizmosSelected()
    {

        Vector3 prevPos = Vector3.zero;
        Gizmos.color = Color.magenta;
        if (Application.isPlaying)
        {
            for (float d = 0; d < CurrentTrackTotalLength; d += .2f)
            {
                Vector3 currentPos = new Vector3(XCurve.Evaluate(d), YCurve.Evaluate(d), ZCurve.Evaluate(d));
                Gizmos.DrawSphere(currentPos, 0.1f);
                Gizmos.DrawLine(prevPos, currentPos);
                prevPos = currentPos;
            }
            Gizmos.DrawLine(prevPos, new Vector3(XCurve.Evaluate(CurrentTrackTotalLength), YCurve.Evaluate(CurrentTrackTotalLength), ZCurve.Evaluate(CurrentTrackTotalLength)));

        }
    }

	
	/// <summary>
	/// Stays true from ResetTrack until ChangeToRandomWorld's first pick, which then forces Space.
	/// </summary>
	public bool firstUpdate = true;
}
