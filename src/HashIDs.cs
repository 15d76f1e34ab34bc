/*
 * Turns Animator state and parameter names into integer IDs once, in Awake, and keeps them in
 * public fields so other scripts can drive an Animator by hash instead of by string. Awake fills
 * every field and records this component as the static instance that Instance() returns. Until
 * Awake has run, Instance() returns null and every field reads 0, so callers should read the
 * hashes only after this object has awoken.
 */
using UnityEngine;
 
public class HashIDs : MonoBehaviour
{
    /// <summary>
    /// Set only in Awake; if several HashIDs components exist, the one that awoke last is the one
    /// returned.
    /// </summary>
    private static HashIDs instance;
    /// <summary>
    /// These fields are public and so appear in the Inspector, but Awake overwrites each of them,
    /// so values typed in the editor never survive into play.
    /// </summary>
    public  int     startWalkingState;
    public  int     walkState;      // These variables contain the hashes of their respective strings.  
    public  int     walkStatePC;      // These variables contain the hashes of their respective strings.  
    /// <summary>
    /// idle and Idle further down both hash the string "Idle", so they always hold the same value.
    /// </summary>
    public  int idle;
    public  int idle2;
    public  int idle3;
    public  int runStopR;           // Make sure to change the names to match your Animator Controller's states and parameters.
    public  int runStopL;
    public  int walkStopR;
    public  int walkStopL;
    public  int isPC;
    public  int speedFloat;
    public  int rotateFloat;
    public  int angularSpeedFloat;
    public  int attack;
    public  int MoveDirection;
    public  int Pick;
    public  int HasWeapon;
    public  int Terrified;
    public  int NervousLook;
    public  int StartCarry;
    public  int Talk;
    public  int TextPhone;
    public  int Sit;
    public  int SitDesk;
    public  int SitDrink;
    public  int SitComputer;
    public  int SitRead;
    public  int SitWrite;
    public  int Smoke;
    public  int Embarrassed;
    public  int FloorAngle;
    /// <summary>
    /// The Stop names here are different strings from RunFwdStop_RU and the like above, so each of
    /// these pairs gets different hashes.
    /// </summary>
    public  int StopLeftRun;
    public  int StopLeftWalk;
    public  int StopRightRun;
    public  int StopRightWalk;
    public  int Turn180L;
    public  int Turn180R;
    public  int HitWall;
    public  int Idle;
    public  int Kiss;
    public  int IsCatIdle;
    public  int IsTigerIdle;
    public  int BaseballPitch;
    public  int BaseballHit;
    public  int PushOffRoof;
    public  int StopCarry;
    public  int IsCarryBody;
    public  int NurseSit1;
    /// <summary>
    /// shoked2 is spelled here exactly as it is passed to StringToHash, and the animator name must
    /// match that spelling for the hash to find anything.
    /// </summary>
    public  int shoked2;
    public  int Assassination;
    public  int DeadByShovel;
    public  int ShovelAttack;
    public  int ShovelDig;
    public  int DeadByBat;
    public  int BatAttack;
    public  int DeadByKnife;
    public  int KnifeAttack;
    public  int KatanaAttack;
    public 	int HummerAttack;
    public 	int ScrewdriverAttack;
    public 	int CrowbarAttack;
    public 	int AxeAttack;
    public 	int EmptyAttack;
    public 	int TalkIndex;
    public 	int ShockIndex;
    public 	int OnStrange;
    public 	int OnCorpse;
    public 	int OnMurder;
    public 	int OnEscaping;
    public 	int OnDied;
    /// <summary>
    /// NormalState is hashed from a name containing a space, "Normal State", unlike the one-word
    /// parameter names above it.
    /// </summary>
    public  int NormalState;
    
     
    /// <summary>
    /// Each hash comes from Animator.StringToHash, which depends only on the string, so the same
    /// name gives the same ID in every Animator. A misspelled name still yields a number, just one
    /// that matches nothing in the controller.
    /// </summary>
    void Awake ()
    {
        instance = this;
        // The assignments are independent of one another, so their order has no effect.
        startWalkingState = Animator.StringToHash ("Start Walking Blend Tree");
        walkStatePC = Animator.StringToHash ("Walking Blend Tree PC");
        walkState = Animator.StringToHash ("Walking Blend Tree");
        idle = Animator.StringToHash ("Idle");
        idle2 = Animator.StringToHash ("Idle Cat");
        idle3 = Animator.StringToHash ("Idle Tiger");
        runStopR = Animator.StringToHash ("RunFwdStop_RU");
        runStopL = Animator.StringToHash ("RunFwdStop_LU");
        walkStopR = Animator.StringToHash ("WalkFwdStop_RU");
        walkStopL = Animator.StringToHash ("WalkFwdStop_LU");
        isPC = Animator.StringToHash ("isPC");
        speedFloat = Animator.StringToHash ("Speed");
        rotateFloat = Animator.StringToHash ("Rotate");
        angularSpeedFloat = Animator.StringToHash ("AngularSpeedFloat");
        attack = Animator.StringToHash ("Attack");
        MoveDirection = Animator.StringToHash ("MoveDirection");
        Pick = Animator.StringToHash ("Pick");
        HasWeapon = Animator.StringToHash ("HasWeapon");
        Terrified = Animator.StringToHash ("Terrified");
        NervousLook = Animator.StringToHash ("NervousLook");
        StartCarry = Animator.StringToHash ("StartCarry");
        Talk = Animator.StringToHash ("Talk");
        TextPhone = Animator.StringToHash ("TextPhone");
        Sit = Animator.StringToHash ("Sit");
        SitDesk = Animator.StringToHash ("SitDesk");
        SitDrink = Animator.StringToHash ("SitDrink");
        SitComputer = Animator.StringToHash ("SitComputer");
        SitRead = Animator.StringToHash ("SitRead");
        SitWrite = Animator.StringToHash ("SitWrite");
        Smoke = Animator.StringToHash ("Smoke");
        Embarrassed = Animator.StringToHash ("Embarrassed");
        FloorAngle = Animator.StringToHash ("FloorAngle");
        StopLeftRun = Animator.StringToHash ("StopLeftRun");
        StopLeftWalk = Animator.StringToHash ("StopLeftWalk");
        StopRightRun = Animator.StringToHash ("StopRightRun");
        StopRightWalk = Animator.StringToHash ("StopRightWalk");
        Turn180L = Animator.StringToHash ("Turn180L");
        Turn180R = Animator.StringToHash ("Turn180R");
        HitWall  = Animator.StringToHash ("HitWall");
        Idle = Animator.StringToHash ("Idle");
        Kiss = Animator.StringToHash ("Kiss");
        IsCatIdle = Animator.StringToHash ("IsCatIdle");
        IsTigerIdle = Animator.StringToHash ("IsTigerIdle");
        BaseballPitch = Animator.StringToHash ("BaseballPitch");
        BaseballHit = Animator.StringToHash ("BaseballHit");
        PushOffRoof = Animator.StringToHash ("PushOffRoof");
        StopCarry = Animator.StringToHash ("StopCarry");
        IsCarryBody = Animator.StringToHash ("IsCarryBody");
        NurseSit1 = Animator.StringToHash ("NurseSit1");
        shoked2 = Animator.StringToHash ("shoked2");
        Assassination = Animator.StringToHash ("Assassination");
        DeadByShovel = Animator.StringToHash ("DeadByShovel");
        ShovelAttack = Animator.StringToHash ("ShovelAttack");
        ShovelDig 	 = Animator.StringToHash ("ShovelDig");
        DeadByBat 	 = Animator.StringToHash ("DeadByBat");
        BatAttack 	 = Animator.StringToHash ("BatAttack");
        DeadByKnife  = Animator.StringToHash ("DeadByKnife");
        KnifeAttack  = Animator.StringToHash ("KnifeAttack");
        KatanaAttack = Animator.StringToHash ("KatanaAttack");
        // HummerAttack is hashed from "HummerAttack" as spelled. CrowbarAttack is assigned before
        // ScrewdriverAttack here, though it is declared after it, and this order makes no
        // difference.
        HummerAttack = Animator.StringToHash ("HummerAttack");
        CrowbarAttack = Animator.StringToHash ("CrowbarAttack");
        ScrewdriverAttack = Animator.StringToHash ("ScrewdriverAttack");
        AxeAttack 	 = Animator.StringToHash ("AxeAttack");
        EmptyAttack  = Animator.StringToHash ("EmptyAttack");
        TalkIndex 	 = Animator.StringToHash ("TalkIndex");
        ShockIndex 	 = Animator.StringToHash ("ShockIndex");
        OnStrange 	 = Animator.StringToHash ("OnStrange");
        OnCorpse 	 = Animator.StringToHash ("OnCorpse");
        OnMurder	 = Animator.StringToHash ("OnMurder");
        OnEscaping	 = Animator.StringToHash ("OnEscaping");
        OnDied	     = Animator.StringToHash ("OnDied");
        NormalState  = Animator.StringToHash ("Normal State");
    }
    
    
    /// <summary>
    /// Returns the instance recorded in Awake, or null before any HashIDs has awoken; nothing is
    /// created on demand.
    /// </summary>
    public static HashIDs Instance()
    {
        return instance;
    }
}
