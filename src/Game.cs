/*
 * Runs one round of a side-scrolling drawing game. A pencil intro draws the role, and then Update
 * drives the scrolling map, the chasing eraser, the brush points the player draws and the
 * generation of new items each frame while GameState is true. Map items, traps, obstacles, props,
 * brush points and ghosts are reused through per-kind List pools: DrawMap takes an object from a
 * pool or instantiates one, and RemoveMapBlock returns it according to the name MapBlock reports.
 * CreateX is the shared right edge of generated content; DrawMap widths push it right, MoveMap
 * moves it left by the scroll, and Update generates more while it is below twice ScreenRight. In
 * story mode, reaching LastGameDistance stops random generation and brings in a boundary, whose
 * collision and breakthrough lead to a rise, a landing and a chain of fade-ins.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Linq;

public class Game : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so scripts that read Game.Instance in their own Start or later find this
    /// object; a second Game awakening would replace it.
    /// </summary>
    public static Game Instance;
    /// <summary>
    /// Read from this object's RectTransform sizeDelta in Init, so it is in the canvas's local
    /// units, not pixels; ScreenLeft, ScreenRight, ScreenTop and ScreenDown are all derived from it
    /// and ScreenHeight.
    /// </summary>
    [HideInInspector]
    public float ScreenWidth;//屏幕的宽度
    [HideInInspector]
    public float ScreenHeight;//屏幕的高度
    [HideInInspector]
    public int MaxReviveCount = 2;//最大的复活次数
    
    /// <summary>
    /// Chooses mouse handling (0) or touch handling (any other value) in Update, Draw and
    /// GuideClick.
    /// </summary>
    private int Device;//0为PC端，1为移动端

    /// <summary>
    /// True lets Update handle input, scroll the map, move the role and generate items; GameStart
    /// sets it and GamePause clears it.
    /// </summary>
    private bool GameState;//游戏状态，0为暂停，1为运行
    /// <summary>
    /// While true, Update extends the map with RandomDrwMap; MoveMap clears it in story mode at
    /// LastGameDistance, after which only plain road blocks are added.
    /// </summary>
    private bool IsRandomMap = true;//是否开始随机生成地图
    /// <summary>
    /// X, in map-local units, where the next generated item goes: it starts at ScreenLeft, grows by
    /// the width DrawMap returns and moves left by the scroll step in every MoveMap call.
    /// </summary>
    private float CreateX;//创建物品的X坐标
    /// <summary>
    /// Incremented by Revive on each revive.
    /// </summary>
    [HideInInspector]
    public int CurrentReviveCount;//当前复活次数

    [Header("UI")]
    public GameObject GameUI;//游戏UI

    [Header("跳过动画按钮")]
    public Button SkipAnimBtn;//跳过动画按钮

    [Header("倒计时")]
    public CountDown _CountDown;//倒计时
    
    [Header("角色")]
    public Role role;//角色
    [Header("影子")]
    public GameObject _Shadow;//影子
    [Header("纸上破洞")]
    public GameObject _Broken;//纸上的破洞

    [Header("地图")]
    public GameObject Map;//地图
    [Header("背景")]
    public Image Bg;//背景
    [Header("遮罩")]  
    public Image Mask;//遮罩
    [Header("超大能量槽")]
    public GameObject SkinIcon_BrushCapacity;//超大能量槽
    [Header("超强暴走模式")]
    public GameObject SkinIcon_Inv;//超强无敌模式
    [Header("超强转换能力")]
    public GameObject SkinIcon_Conversion;//超强爆笔刷
    [Header("桌面")]
    public GameObject DesktopImg;//桌面图片
    [Header("逃离后显示的第一张图")]
    public GameObject Flee0Img;//逃离后显示的第一张图
    [Header("逃离后显示的第二张图")]
    public GameObject Flee1Img;//逃离后显示的第二张图
    [Header("边界")]
    public GameObject BoundaryImg;//边界图片
    [Header("桌子背景")]
    public GameObject TableBgImg;//桌子背景图片
    [Header("冲刺进度条")]
    public SprintScript _Sprint;//冲刺进度条
    private bool IsShowBoundary;//是否显示边界
    private bool IsShowShadow;//是否显示影子
    private bool IsShowBroken;//是否显示破洞
    private bool IsShowTableBg;//是否显示桌子背景

    [Header("橡皮檫")]
    public GameObject Eraser;//橡皮檫
    [Header("橡皮擦最前面位置")]
    public Transform EraserFontPosi;//橡皮擦最前面位置
    [Header("橡皮檫最后面位置")]
    public Transform EraserBehindPosi;//橡皮檫最后面位置
    [Header("橡皮檫最上面位置")]
    public Transform EraserUpPosi;//橡皮檫最上面位置
    [Header("橡皮檫最下面位置")]
    public Transform EraserDownPosi;//橡皮檫最下面位置
    [Header("暴走模式下橡皮檫的位置")]
    public Transform EraserInInvPosi;//暴走模式下橡皮檫的位置
    /// <summary>
    /// Vertical step of the eraser per Update frame in local units; MoveEraser flips its sign
    /// beyond EraserUpPosi and EraserDownPosi, so the eraser bobs up and down.
    /// </summary>
    private int EraserMoveDirection = 5;//橡皮檫的垂直移动方向
    [Header("铅笔")]
    public GameObject Pencil;//铅笔
    [Header("铅笔最上面位置")]
    public Transform PencilUpPosi;//铅笔最上面位置
    [Header("铅笔最开始的位置")]
    public Transform PencilStartPosi;//铅笔最开始的位置
    [Header("铅笔划过的位置")]
    public Transform PencilEndPosi;//铅笔画过的位置
    /// <summary>
    /// Gate for MoveEraser; set when the intro pencil leaves, by GameStart and by SkipAnim, and
    /// cleared by GamePause.
    /// </summary>
    private bool IsMoveEraser;

    [Header("画角色最开始的位置")]
    public Transform RoleStartPosi;//角色最开始的位置
    [Header("角色位置")]
    public Transform RoleCurrentPosi;//改了后的角色位置
    [Header("画角色结束的位置")]
    public Transform RoleEndPosi;//画角色结束的位置

    /// <summary>
    /// Holds one grey entry, and InitBg picks an index with Random.Range(0, Count), so with a
    /// single entry the mask always gets that grey.
    /// </summary>
    private List<Color> BgColors;//背景颜色组


    [Header("重置按钮")]
    public Button ResetBtn;//重置按钮
    [Header("暂停按钮")]
    public Button PauseBtn;//暂停按钮
    [Header("地图物品预制体")]
    public GameObject MapBlockPrefab;//地图物品预制体
    [Header("陷阱Trap预制体")]
    public GameObject TrapPrefab;//陷阱Trap预制体
    [Header("陷阱Trap1预制体")]
    public GameObject Trap1Prefab;//陷阱Trap1预制体
    [Header("陷阱Trap2预制体")]
    public GameObject Trap2Prefab;//陷阱Trap2预制体
    [Header("有重力的障碍 TrapObs")]
    public GameObject TrapObsPrefab;//有重力的障碍TrapObs
    [Header("障碍预制体")]
    public GameObject ObstaclePrefab;//障碍预制体
    [Header("道具预制体")]
    public GameObject PropPrefab;//加速道具预制体
    /// <summary>
    /// Block count InitMap computes from the screen width, stored before the guide multiplier is
    /// applied.
    /// </summary>
    private int MinBlocksCount;//初始化创建地图时创建的物品数量
    
    /// <summary>
    /// Every live map object that MoveMap scrolls; DrawMap adds to it and RemoveMapBlock removes
    /// from it, while a drawn TrapObs joins only once its fill is complete.
    /// </summary>
    private List<GameObject> MapBlocks = new List<GameObject>();//临时存放地图中的物品

    /// <summary>
    /// Hidden road blocks waiting to be reused by DrawMap; each pool below works the same way for
    /// its own kind.
    /// </summary>
    private List<GameObject> MapBlocksPool = new List<GameObject>();//地图物品的池子
    /// <summary>
    /// GhostPool holds hidden ghost images for reuse, while GhostArr holds visible ghosts that
    /// MoveMap scrolls at half speed and RemoveGhostEffect fades.
    /// </summary>
    private List<GameObject> GhostPool = new List<GameObject>();//虚幻效果池子
    private List<GameObject> GhostArr = new List<GameObject>();//临时虚幻效果池子
    private List<GameObject> TrapPool = new List<GameObject>();//陷阱Trap池子
    private List<GameObject> Trap1Pool = new List<GameObject>();//陷阱Trap1池子
    private List<GameObject> Trap2Pool = new List<GameObject>();//陷阱Trap2池子
    private List<GameObject> TrapObsPool = new List<GameObject>();//陷阱TrapObs池子
    private List<GameObject> ObstaclePool = new List<GameObject>();//障碍池子
    private List<GameObject> PropPool = new List<GameObject>();//道具池子

    private int MaxScreenObsCount = 3;//一个屏幕的障碍数量
    /// <summary>
    /// Obstacles created but not yet recycled: RandomDrwMap increments it when it adds one,
    /// RemoveMapBlock decrements it for an Obstacle, and it is compared with the distance-based cap
    /// _ar.
    /// </summary>
    private int CurrentScreenObsCount;//当前屏幕内的障碍数量
    [Header("笔刷容器")]
    public GameObject BrushContainer;//笔刷容器
    [Header("笔刷")]
    public GameObject Brush;//笔刷

    /// <summary>
    /// Brushs holds the drawn points that MoveMap scrolls; BrushsPool holds hidden points that
    /// DrawPoint reuses before instantiating.
    /// </summary>
    private List<GameObject> Brushs = new List<GameObject>();//临时笔刷池子
    private List<GameObject> BrushsPool = new List<GameObject>();//笔刷池子
    /// <summary>
    /// These amounts go through AddBrush, which multiplies them by Conversion: with Conversion 2, a
    /// collected point adds 2, a heart adds 30 and an obstacle adds 10.
    /// </summary>
    private int BrushToBrushValue = 1;//笔刷转笔刷的数值
    private int HeartToBrushValue = 15;//心转笔刷的数值
    private int ObsToBrushValue = 5;//障碍转笔刷的数值
    /// <summary>
    /// Y used for every road item and trap that RandomDrwMap and DrawMapRoad place.
    /// </summary>
    private float FloorPosiY;//地板的Y轴坐标
    /// <summary>
    /// Grows by AddCurrentDistance in every MoveMap call, so it counts scrolled frames weighted by
    /// speed, not seconds; difficulty, trap waves and story progress are all keyed on it.
    /// </summary>
    private long CurrentDistance;//当前在地图上的距离
    
    /// <summary>
    /// MoveMap starts the beginner guide once CurrentDistance passes this value, if Base reports
    /// the guide as not yet done.
    /// </summary>
    private float GuideDistance;//新手引导触发的距离
    private float GameDistance = 29200f;//游戏通关的距离
    /// <summary>
    /// Story-mode distance at which random generation stops; 50 further on, the boundary and the
    /// table background appear.
    /// </summary>
    private float LastGameDistance = 29100f;
    /// <summary>
    /// Per-frame increase of CurrentDistance. RoleAddSpeed raises it to MaxAddCurrentDistance,
    /// LoseInvincibe and RoleDispayAddSpeed restore MinAddCurrentDistance, and the first boundary
    /// collision sets all three to 0.
    /// </summary>
    private int AddCurrentDistance = 1;//增加滚动的距离
    private int MinAddCurrentDistance = 1;
    private int MaxAddCurrentDistance = 2;
    private int StarCount;//星星吸收个数

    /// <summary>
    /// Capacity, replaced in InitLuckDrawData with the value from Base; it caps SurBrushCount in
    /// AddBrush and is the divisor for the heart fill.
    /// </summary>
    private int BrushCount = 400;//笔刷容量
    /// <summary>
    /// Reset to 0 on each new press and incremented by ReduBrush, so it counts the points in the
    /// current stroke.
    /// </summary>
    private int NowUserBrushCount;//当前使用的笔刷数量
    private int MaxUseBrushCount = 20;//最大使用笔刷数量
    [Header("黑心图片")]
    public Image HeartImg;//笔刷数量显示图片
    /// <summary>
    /// Remaining brush; each drawn point costs 1, and DrawPoint and Draw stop drawing when it
    /// reaches 0.
    /// </summary>
    private int SurBrushCount;//剩余可用笔刷数
    [Header("角色复活的位置")]
    public RectTransform RevivePosi;//角色复活的位置
    [Header("游戏最后的复活位置")]
    public RectTransform LastRevivePosi;//游戏最后的复活位置
    /// <summary>
    /// Multiplier from Base applied in AddBrush; a value of 0 would make every refill add nothing.
    /// </summary>
    private int Conversion;//笔刷增加倍数
    /// <summary>
    /// Seconds a star keeps the role invincible before LoseInvincibe runs; replaced from Base in
    /// InitLuckDrawData.
    /// </summary>
    private float InvincibeTime = 10;//无敌时间
    
    /// <summary>
    /// X offset added to every scrolled object per Update frame, so negative values move the
    /// scenery left; -4 is the normal pace and -6 the boosted pace.
    /// </summary>
    private float MapMoveSpeed = -400 * 0.01f;//地图速度
    private float MapMinMoveSpeed = -400 * 0.01f;//始终运行速度
    private float MapMaxMoveSpeed = -600 * 0.01f;//最快运行速度
    /// <summary>
    /// Spacing in screen pixels between the points LerpDraw fills in between two samples.
    /// </summary>
    private float LerpDist = 10;//绘制距离
    private bool IsPress;//是否点下鼠标左键
    private float ScreenLeft;//屏幕左边
    private float ScreenRight;//屏幕右边
    private float ScreenTop;//屏幕顶部
    private float ScreenDown;//屏幕底部
    private Vector2 MousePosi;//鼠标坐标

    private float vx = 0;//绘制垂直速度
    private float vy = 0;//绘制水平速度
    private float DrawRoleTime = 0;//绘制角色的时间
    /// <summary>
    /// Vertical world-space step of the pencil per PencilDrawRole tick; its sign flips at the
    /// role's top and bottom bounds to make a zigzag.
    /// </summary>
    private float PeccilMoveSpeed = 100 * 0.001f;//铅笔移动速度
    /// <summary>
    /// Horizontal local step of the eraser per frame, chosen by MoveEraser; a negative value moves
    /// it back.
    /// </summary>
    private float MoveEraserSpeed = 2 * 0.1f;//橡皮檫移动速度

    private bool IsRoleSurprised;//角色是否吃惊
    private bool PlayEraserSound;//是否播放橡皮擦出现的声音
    /// <summary>
    /// The value 0.2 is reused as the eraser advance speed, the GameStart delay, the step in
    /// ReduMoveSpeed and the smallest shadow scale in MoveRole.
    /// </summary>
    private const float MoveEraserSpeedNum = 2 * 0.1f;//橡皮檫移动速度
    /// <summary>
    /// Speed at which the eraser retreats while the role is boosted or holds a star, and the limit
    /// at which ReduMoveSpeed stops.
    /// </summary>
    private const float MoveEraserMinSpeedNum = 1;//橡皮檫最小的移动速度

    /// <summary>
    /// MoveMap sets these flags once CurrentDistance passes 2920 and 8395; from then on
    /// RandomDrwMap may choose the weed and reed traps.
    /// </summary>
    private bool IsRunTrap0;//是否开始固定范围创建野草丛障碍
    private bool IsRunTrap1;//是否开始固定范围创建芦苇花朵障碍
    /// <summary>
    /// A bush wave runs while this is true; RandomDrwMap then places bushes and skips obstacles and
    /// the other trap kinds.
    /// </summary>
    private bool IsRunTrap2;//是否开始固定范围创建刺刺丛陷阱
    /// <summary>
    /// Bushes per wave; after each wave StopRunTrap2 adds 5, capped at 50, so the waves run 10, 15,
    /// 20 and so on up to 50.
    /// </summary>
    private int CurrentTrap2Count = 10;//当前波数刺刺丛数量
    private int AddTrap2Count = 5;//增加波数刺刺丛数量
    private int MaxTrap2Count = 50;//增加波数刺刺丛的最大值
    /// <summary>
    /// Road items placed since the last bush in the current wave; a bush replaces the road item
    /// once it reaches a random 3 to 7.
    /// </summary>
    private int RunTrap2Count;//当前创建了触发的数量
    private int RunTrap2AllCount;//个数
    /// <summary>
    /// Cleared when a bush wave starts and set again Trap2IntervalTime seconds after it ends, so
    /// MoveMap cannot start overlapping waves.
    /// </summary>
    private bool CanRunTrap2 = true;//是否可以出发创建刺刺丛陷阱
    /// <summary>
    /// Seconds from the end of one bush wave until the next can start.
    /// </summary>
    private float Trap2IntervalTime = 50;//当前创建刺刺丛陷阱和下一次创建的间隔时间
    private bool IsRunTrapObs;//是否开始固定范围创建爆炸框陷阱
    /// <summary>
    /// Boxes per wave; after each wave StopRunTrapObs adds 2, capped at 20, so the waves run 5, 7,
    /// ..., 19 and then 20.
    /// </summary>
    private int CurrentTrapObsCount = 5;//当前波数爆炸框数量
    private int AddTrapObsCount = 2;//增加波数爆炸框数量
    private int MaxTrapObsCount = 20;//增加波数爆炸框的最大值
    /// <summary>
    /// Generation calls since the last box was scheduled; a box is drawn once it reaches a random 1
    /// to 14.
    /// </summary>
    private float RunTrapObsCount;//当前创建了触发的数量
    private int RunTrapObsAllCount;//个数
    private bool CanRunTrapObs = true;//是否可以出发创建爆炸框陷阱
    private float TrapObsIntervalTime = 60;//当前创建爆炸框陷阱和下一次创建的间隔时间
    /// <summary>
    /// Start is the lower-left scribble corner, end is the upper-right corner, and the middle point
    /// is where the box object is placed; all are set by PencilDrawTrapObs.
    /// </summary>
    private Vector2 PencilDrawTrapObsStartPosi;//铅笔绘制爆炸框开始的位置
    private Vector2 PencilDrawTrapObsPosi;//铅笔绘制爆炸框的位置
    private Vector2 PencilDrawTrapObsEndPosi;//铅笔绘制爆炸框结束的位置
    /// <summary>
    /// Box currently being drawn; while it is non-null CreateTrapObsObj will not create another,
    /// and RemoveDrawTrapObsPencil clears it when the pencil has left.
    /// </summary>
    private GameObject TrapObsObj;
    private float CurrentTrapObsSize;//当前有重力的障碍大小
    /// <summary>
    /// Signed vertical pencil step while scribbling a box; PencilStartDrawTrapObs flips it at the
    /// start and end heights.
    /// </summary>
    private float PencilDrawTrapObsMoveSpeed = 1.5f;//铅笔绘制爆炸框移动速度

    /// <summary>
    /// Seconds gathered since distance was last reported to Base; reset every 0.1 s.
    /// </summary>
    private float UpdateDistanceSpace = 0f;//更新距离的时间间隔
    /// <summary>
    /// True from the moment RandomDrwMap schedules a box until the pencil returns, so only one box
    /// is drawn at a time.
    /// </summary>
    private bool IsCreateTrapObsObj;//是否创建有重力的障碍物

    /// <summary>
    /// Set on the first boundary hit; it freezes scrolling and distance, makes presses fill the
    /// sprint meter and changes how the eraser moves and how Revive places the role.
    /// </summary>
    [HideInInspector]
    public bool IsCollisionBoundary;
    /// <summary>
    /// Set once the role breaks through the boundary; from then on the eraser moves with the map.
    /// </summary>
    private bool IsTriggerBoundary;
    /// <summary>
    /// Seconds of delay before each stage of the flee sequence.
    /// </summary>
    private float ShowFleeSpeed = 2;//显示逃离的速度

    [Header("MoveMapText")]
    public Text MoveMapText;
    /// <summary>
    /// realtimeSinceStartup of the previous press, or -1 when there has been none since the last
    /// pause; two presses less than 0.25 s apart trigger a boost.
    /// </summary>
    private float LastButtonDownTime = -1;//上一次点下鼠标按键的时间
    /// <summary>
    /// Seconds gathered since the last drawing sample; Draw samples only when this goes above 0.03.
    /// </summary>
    private float DrawFP;//绘制的FP

    /// <summary>
    /// Settings for the rise after breakthrough: the role rises at UpRoleSpeed plus a growing
    /// acceleration, and then falls once IsStopUpRole flips the direction.
    /// </summary>
    private float UpRoleSpeed = 1.5f;//上升移动速度
    private float ScaleSpeed = -0.002f;//阴影变小的速度
    private bool UpRole;//是否开始上升
    private float UpRoleMoveXSpeed = 0f;//上升的水平移动速度
    private bool IsStopUpRole;//停止上升
    private float acceleration;//加速度
    private float accelerationScale;//加速度速度

    private int AddCount;
    /// <summary>
    /// Seconds gathered toward the next automatic one-point brush refill in Update.
    /// </summary>
    private float ReviveBrushTime;

    void Awake()
    {
        // Assigned in Awake rather than Start so that other objects' Start methods can already
        // reach Game.Instance.
        Instance = this;
    }    

    void Start()
    {
        Init();
    }
    //初始化
    void Init()
    {
        // Order matters here: the screen bounds must exist before InitMap sizes the map, and
        // InitLuckDrawData must replace BrushCount before InitBursh copies it into SurBrushCount.
        AudioControl.Instance.StopMusic();
        // sizeDelta equals the rect size only when the anchors coincide, so this object is assumed
        // to have non-stretched anchors.
        ScreenWidth = GetComponent<RectTransform>().sizeDelta.x;
        ScreenHeight = GetComponent<RectTransform>().sizeDelta.y;
        // Bounds are centred on the origin; for example, a width of 1920 gives ScreenLeft -960 and
        // ScreenRight 960.
        ScreenLeft = -ScreenWidth / 2;
        ScreenRight = ScreenWidth / 2;
        ScreenTop = ScreenHeight / 2;
        ScreenDown = -ScreenHeight / 2;
        FloorPosiY = 0;
        // Filling starts from the left edge, so InitMap lays road from ScreenLeft rightward.
        CreateX = ScreenLeft;//初始化X坐标
        BgColors = new List<Color>();
        BgColors.Add(new Color(205f/255f,205f/255f,205f/255f,1));//背景颜色
        // Hidden until the intro pencil draws it, or until SkipAnim shows it.
        role.gameObject.SetActive(false);


        GameUI.SetActive(false);
        ResetBtn.onClick.AddListener(ResetGame);
        PauseBtn.onClick.AddListener(ChangeGameState);
        SkipAnimBtn.onClick.AddListener(SkipAnim);

        InitBg();
        InitLuckDrawData();
        InitBursh();
        
        InitMap();
        GameBeforeStartAnim();
    }
    /// <summary>
    /// Starts the intro chain. Each step is an InvokeRepeating that cancels itself on arrival and
    /// schedules the next: VerticalMovePencil, HorizonalMovePencil, MovePencilToRoleV,
    /// MovePencilToRoleH, PencilDrawRole, RemovePencil and then BeforeMoveEraser; SkipAnim cancels
    /// all of them at once.
    /// </summary>
    void GameBeforeStartAnim()
    {
        InvokeRepeating("VerticalMovePencil", 0.5f, 0.02f);
        Pencil.transform.position = PencilUpPosi.position;
    }
    //垂直移动铅笔
    void VerticalMovePencil()
    {
        Vector2 p = (Vector2)Pencil.transform.position;
        // 0.1 world units per 0.02 s tick, about 5 units per second downward.
        p.y -= 0.1f;
        Pencil.transform.position = p;
        
        if (p.y <= PencilStartPosi.position.y)
        {
            CancelInvoke("VerticalMovePencil");
            // The sweep does not start until PencilControl finishes WriteDown and runs the
            // callback.
            Pencil.GetComponent<PencilControl>().WriteDown(() =>
            {
                InvokeRepeating("HorizonalMovePencil",0,0.001f);
                AudioControl.Instance.PlaySound("DrawLine");
            });
        }
    }
    void HorizonalMovePencil()
    {
        Vector2 p = (Vector2)Pencil.transform.position;
        p.x += 0.1f;
        Pencil.transform.position = p;
        // The mask follows the pencil tip horizontally at y 0, which reveals the line as it is
        // drawn.
        Mask.transform.position = new Vector2(p.x,0);
        if (p.x >= PencilEndPosi.position.x)
        {
            CancelInvoke("HorizonalMovePencil");
            print("铅笔划线结束");
            // The pencil rises toward the role height 0.5 s after the Lift callback runs.
            Pencil.GetComponent<PencilControl>().Lift(() =>
            {
                InvokeRepeating("MovePencilToRoleV", 0.5f, 0.01f);
                
            });
            // The mask is hidden as soon as the sweep ends, without waiting for the lift.
            Mask.gameObject.SetActive(false);
        }
    }
    void MovePencilToRoleV()
    {
        Vector2 p = (Vector2)Pencil.transform.position;
        p.y += 0.1f;
        Pencil.transform.position = p;
        if (p.y >= RoleCurrentPosi.position.y)
        {
            CancelInvoke("MovePencilToRoleV");

            InvokeRepeating("MovePencilToRoleH", 0.5f, 0.01f);
        }
    }
    void MovePencilToRoleH()
    {
        Vector2 p = (Vector2)Pencil.transform.position;
        p.x -= 0.1f;
        Pencil.transform.position = p;
        if (p.x <= RoleStartPosi.position.x)
        {
            CancelInvoke("MovePencilToRoleH");
            float width = RoleStartPosi.GetComponent<RectTransform>().rect.width;
            // Snaps the pencil to the exact start corner so that any overshoot from the last step
            // does not shift the drawing.
            Pencil.transform.position = new Vector2(RoleStartPosi.position.x, RoleCurrentPosi.position.y);
            Pencil.GetComponent<PencilControl>().WriteDown(() =>
            {
                // The role is shown at RoleCurrentPosi and then revealed through its Image
                // fillAmount, starting from whatever fill it already has.
                role.gameObject.SetActive(true);
                role.transform.localPosition = RoleCurrentPosi.localPosition;
                AudioControl.Instance.PlaySound("DrawRole");
                InvokeRepeating("PencilDrawRole", 0f, 0.02f);
            });
            
        }
    }
    void PencilDrawRole()
    {
        Vector2 p = (Vector2)Pencil.transform.position;
        p.y += PeccilMoveSpeed;
        // X moves 1/50 of the role width per tick and the fill grows by 0.02 per tick, so after 50
        // ticks (about 1 s at 0.02 s) the pencil reaches RoleEndPosi just as the fill reaches 1.
        p.x += (RoleEndPosi.position.x - RoleStartPosi.position.x) / 50;
        Pencil.transform.position = p;
        // Flips direction beyond the top or bottom bound, giving the zigzag stroke.
        if (p.y > RoleStartPosi.position.y)
        {
            PeccilMoveSpeed = -PeccilMoveSpeed;
        }
        else if (p.y < RoleEndPosi.position.y)
        {
            PeccilMoveSpeed = -PeccilMoveSpeed;
        }
        DrawRoleTime += 0.05f;
        role.GetComponent<Image>().fillAmount += 2 / 100f;
        if (p.x >= RoleEndPosi.position.x)
        {
            CancelInvoke("PencilDrawRole");
            // Forced to 1 so that float rounding over 50 steps cannot leave a sliver undrawn.
            role.GetComponent<Image>().fillAmount = 1f;
            Pencil.GetComponent<PencilControl>().Lift(() =>
            {
                
            });
            // The pencil starts leaving at once, while the Lift animation runs.
            InvokeRepeating("RemovePencil", 0f, 0.02f);
        }
    }
    void RemovePencil()
    {
        Vector2 p = (Vector2)Pencil.transform.position;
        p.y += 0.1f;
        Pencil.transform.position = p;
        if (p.y >= PencilUpPosi.position.y)
        {
            Pencil.SetActive(false);
            CancelInvoke("RemovePencil");
            // Setting IsMoveEraser lets MoveEraser in Update start moving the eraser;
            // BeforeMoveEraser only watches its position.
            IsMoveEraser = true;
            InvokeRepeating("BeforeMoveEraser",0.5f,0.01f);
        }
    }
    
    void BeforeMoveEraser()
    {
        Vector2 p = (Vector2)Eraser.transform.localPosition;
        // The first time the eraser is within 130 local units of its front stop, the role shows
        // surprise, GameStart is scheduled 0.2 s later and the game music starts; IsRoleSurprised
        // makes this happen once.
        if (!IsRoleSurprised && p.x >= EraserFontPosi.localPosition.x - 130)//绘制的角色吃惊时
        {
            role.RoleSurprised();
            IsRoleSurprised = true;
            Invoke("GameStart", MoveEraserSpeedNum);
            PlayGameMusic();
        }
        // Plays on the first poll only.
        if (!PlayEraserSound)//绘制角色后，播放橡皮擦出现的声音
        {
            AudioControl.Instance.PlaySound("EraserSound");
            PlayEraserSound = true;
        }
        // Polling stops once the eraser reaches the front stop; MoveEraser then turns it back.
        if (p.x >= EraserFontPosi.localPosition.x)//橡皮擦出现在了最前面
        {
            CancelInvoke("BeforeMoveEraser");
        }
    }
    //移动橡皮檫
    void MoveEraser()
    {
        // Update calls this every frame, even while paused, so the gate is the only thing that
        // stops the eraser.
        if (!IsMoveEraser) return;
        Vector2 p = (Vector2)Eraser.transform.localPosition;
        p.y += EraserMoveDirection;
        if (EraserMoveDirection > 0)//橡皮擦上移动
        {
            if (p.y > EraserUpPosi.localPosition.y)//向上移动到了指定位置，改变方向
            {
                EraserMoveDirection = -EraserMoveDirection;
            }
        }
        else if (p.y < EraserDownPosi.localPosition.y)//橡皮擦下移动
        {
            EraserMoveDirection = -EraserMoveDirection;
        }
        // The horizontal step uses the speed chosen on the previous frame; the branches below only
        // choose the speed for the next frame.
        p.x += MoveEraserSpeed;//移动橡皮檫
        // The role's local position before this frame's eraser change decides whether the eraser
        // should advance.
        Vector2 rolep = (Vector2)role.GetComponent<Rigidbody2D>().transform.localPosition;//（测试）记录橡皮擦没移动前的红线角色的位置
        // Between the first boundary hit and the breakthrough, the eraser pushes forward at 0.4
        // per frame.
        if (IsCollisionBoundary && !IsTriggerBoundary)//角色碰到了红线
        {
            MoveEraserSpeed = 0.4f;//橡皮擦向前移动
        }
        else if (IsTriggerBoundary)//角色碰到了红线后消失了
        {
            // After the breakthrough the eraser takes the map's scroll speed, so it drifts left
            // with the scenery.
            MoveEraserSpeed = MapMoveSpeed;
        }
        else if (p.x >= EraserFontPosi.localPosition.x)//橡皮檫停在最前面位置
        {
            // At the front stop the eraser turns back at the base speed.
            MoveEraserSpeed = -MoveEraserSpeedNum;
        }
        else
        {
            bool Invincible = role.GetInvincible();
            bool IsAddSpeed = role.GetAddSpeedState();
            // While the role is boosted or invincible, a retreating eraser stops once it reaches
            // EraserInInvPosi.
            if (Invincible || IsAddSpeed)
            {
                if (MoveEraserSpeed < 0)
                {
                    if (p.x <= EraserInInvPosi.localPosition.x)
                    {
                        MoveEraserSpeed = 0;
                    }
                }
            }
            else
            {
                // Otherwise a retreating eraser stops at EraserBehindPosi, and a stopped or
                // retreating eraser advances again at 0.2 once the role is left of x -50; for
                // example, with the role at -80 it advances, and with the role at 0 it stays put.
                if (MoveEraserSpeed < 0 && p.x <= EraserBehindPosi.localPosition.x)
                {
                    MoveEraserSpeed = 0;
                }else if (MoveEraserSpeed <= 0 && rolep.x < -50)
                {
                    MoveEraserSpeed = MoveEraserSpeedNum;
                }
            }
        }
        Eraser.transform.localPosition = p;
    }
    //游戏开始
    public void GameStart()
    {
        // Also used to resume from pause, after SkipAnim and after a revive; switching the body to
        // Dynamic hands the role back to physics.
        SkipAnimBtn.gameObject.SetActive(false);
        GameUI.SetActive(true);
        IsMoveEraser = true;//橡皮擦开始移动
        GameState = true;//游戏运行
        role.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
    }
    //暂停游戏
    public void GamePause()
    {
        // Clearing the press time stops a press after resuming from counting as the second tap of
        // a boost.
        LastButtonDownTime = -1;
        IsPress = false;//玩家停止绘制
        IsMoveEraser = false;//橡皮擦停止移动
        GameState = false;//游戏暂停运行
        // A Static body freezes the role in place until GameStart makes it Dynamic again.
        role.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
        // Calls the current Android activity's fullVideo method with 0 through UnityPlayer; this
        // runs on every pause, including GameOver and the landing in MoveRole.
        using (AndroidJavaClass m_Plugin = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject activity = m_Plugin.GetStatic<AndroidJavaObject>("currentActivity"))
            activity.Call<string>("fullVideo", 0);//显示插屏广告
    }
    //游戏结束
    public void GameOver()
    {
        print("CreateX" + CreateX);
        // Pausing first stops input, scrolling and the eraser before the role dies and the over
        // page is shown.
        GamePause();
        role.Die();
        OverPage.Instance.Show();
    }
    //游戏复活
    public void Revive()
    {
        // Two paths: after a boundary hit the role revives where it is and play resumes at once
        // with the eraser 200 units behind it; otherwise it revives at RevivePosi after a
        // three-count countdown.
        CurrentReviveCount++;//当前复活次数增加
        LoseInvincibe();//无敌状态消失
        // Any boost or star speed is dropped so the revive starts at the base scroll speed.
        MapMoveSpeed = MapMinMoveSpeed;//恢复原速度
        if (IsCollisionBoundary)//如果角色是碰到了红线
        {
            print("最后一次复活");
            Vector2 p = (Vector2)role.GetComponent<RectTransform>().localPosition;//角色的位置
            role.Revive(p);
            InitBursh();//复活后初始化笔刷
            GameStart();
            Vector2 p1 = (Vector2)Eraser.GetComponent<RectTransform>().localPosition;
            // Puts the eraser 200 local units left of the revived role.
            p1.x = p.x-200;//橡皮擦x坐标
            Eraser.GetComponent<RectTransform>().localPosition = p1;
        }
        else
        {
            role.Revive((Vector2)RevivePosi.localPosition);//设置角色位置
            // Brush refill and GameStart wait until the countdown finishes, so the role stays
            // frozen in the meantime.
            _CountDown.StartCountDown(3, () =>
            {
                InitBursh();//复活后初始化笔刷
                GameStart();
            });
            
        }
        
    }
    //改变游戏状态
    void ChangeGameState()
    {
        // Toggled both by the pause button and by the Space key in Update.
        if (GameState)
        {
            GamePause();
        }
        else
        {
            GameStart();
        }
        
    }

    //获取游戏状态
    public bool GetGameState()
    {
        return GameState;
    }

    //重置游戏
    public void ResetGame()
    {
        // Reloads the Game scene, so every pool, counter and flag is rebuilt by a fresh Init
        // instead of being reset here.
        Base.Instance.LoadScene("Game");
    }
    //跳过动画
    void SkipAnim()
    {
        print("跳过动画");
        // Called with no arguments, this cancels every pending Invoke on this behaviour, which
        // stops whichever intro step was running.
        CancelInvoke();
        // ShowRole replaces the partial drawing that PencilDrawRole would have completed.
        role.ShowRole();//显示角色
        IsMoveEraser = true;
        Mask.gameObject.SetActive(false);
        Pencil.GetComponent<PencilControl>().Stop();
        Pencil.SetActive(false);
        PlayGameMusic();
        GameStart();
        // Calls the current Android activity's showBanner method with 0 through UnityPlayer.
        using (AndroidJavaClass m_Plugin = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject activity = m_Plugin.GetStatic<AndroidJavaObject>("currentActivity"))
            activity.Call<string>("showBanner", 0);
    }
    //播放游戏背景音乐
    void PlayGameMusic()
    {
        AudioControl.Instance.StopSound();
        // The integer Random.Range returns 0 to 9, so values 6 to 9 (4 in 10) pick the first track
        // and 0 to 5 (6 in 10) pick the second.
        if (Random.Range(0, 10) > 5)
        {
            AudioControl.Instance.PlayMusic("Music_Wef", null);
        }
        else
        {
            AudioControl.Instance.PlayMusic("Music_HeroImmortal", null);
        }
    }
    //初始化背景
    void InitBg()
    {
        int i = Random.Range(0, BgColors.Count);
        Color color = BgColors[i];//获取要使用的颜色
        Mask.color = color;
    }
    //初始化地图
    void InitMap()
    {
        HideSomeThing();
        // Example: a width of 1920 gives Ceil(19.2) = 20, plus 5, so 25 road blocks, or 75 while
        // the guide has not been completed.
        int MapBlockWidth = 100;//地图物品的宽度（基础距离）
        int MinCount = (int)Mathf.Ceil(ScreenWidth / MapBlockWidth) + 5;//计算出初始化地图时需要创建的地图物品
        MinBlocksCount = MinCount;
        if (!Base.Instance.GetGuideState())
        {
            MinCount *= 3;//如果是没有引导过，需要多创建一些物品
        }
        for (int i = 0; i < MinCount; i++)
        {
            // Each call places a road block at its natural width and moves CreateX by that width.
            DrawMapRoad();//刷新地图
        }
    }
    void InitLuckDrawData()
    {
        SkinIcon_BrushCapacity.SetActive(false);
        SkinIcon_Inv.SetActive(false);
        SkinIcon_Conversion.SetActive(false);
        // These three Base calls run before the getters below read capacity, invincibility time
        // and conversion.
        Base.Instance.IsCancelAddBrushCapacity();
        Base.Instance.IsCancelAddInvTime();
        Base.Instance.IsCancelAddConversion();
        BrushCount = Base.Instance.GetBrushCapacity();
        InvincibeTime = Base.Instance.GetInvTime();
        Conversion = Base.Instance.GetConversion();
        // Each icon is shown only when Base reports the matching maximum.
        if (Base.Instance.IsGetMaxBrush())
        {
            SkinIcon_BrushCapacity.SetActive(true);
        }
        if (Base.Instance.IsGetMaxInvTime())
        {
            SkinIcon_Inv.SetActive(true);
        }
        if (Base.Instance.IsGetMaxConversion())
        {
            SkinIcon_Conversion.SetActive(true);
        }

    }
    //绘制地图
    float DrawMap(GameObject _prefab, Vector2 p,float size = 0)
    {
        GameObject obj = null;
        // n is the second argument passed to SetSize: 100 for the weed trap and 5 for every other
        // kind.
        float n = 5;
        // The pool is picked by the prefab's name, while RemoveMapBlock returns objects by
        // MapBlock.GetName, so both sets of names must match for an object to be reused; a prefab
        // matching none of these branches is always instantiated.
        if (_prefab.name == "Block")//物品
        {
            if (MapBlocksPool.Count > 0)
            {
                // Takes the front of the pool, so pooled objects are reused in the order they were
                // returned.
                obj = MapBlocksPool[0];
                MapBlocksPool.RemoveAt(0);
                obj.SetActive(true);
            }
        }
        else if (_prefab.name == "trap")//陷阱——野草丛
        {
            if (TrapPool.Count > 0)
            {
                obj = TrapPool[0];
                TrapPool.RemoveAt(0);
                obj.SetActive(true);
            }
            n = 100;
        }else if(_prefab.name == "trap1")//陷阱——芦苇花朵
        {
            if(Trap1Pool.Count > 0)
            {
                obj = Trap1Pool[0];
                Trap1Pool.RemoveAt(0);
                obj.SetActive(true);
            }
        }else if (_prefab.name == "trap2")//陷阱——刺刺丛
        {
            if (Trap2Pool.Count > 0)
            {
                obj = Trap2Pool[0];
                Trap2Pool.RemoveAt(0);
                obj.SetActive(true);
            }
        }else if(_prefab.name == "trapObs")//陷阱——爆炸框
        {
            if (TrapObsPool.Count > 0)
            {
                obj = TrapObsPool[0];
                TrapObsPool.RemoveAt(0);
                obj.SetActive(true);
            }
        }
        else if (_prefab.name == "Obstacle")//障碍
        {
            if (ObstaclePool.Count > 0)
            {
                obj = ObstaclePool[0];
                ObstaclePool.RemoveAt(0);
                obj.SetActive(true);
            }
        }else if (_prefab.name == "Prop")//道具
        {
            if (PropPool.Count > 0)
            {
                obj = PropPool[0];
                PropPool.RemoveAt(0);
                obj.SetActive(true);
            }
        }
        if (obj == null)
        {
            // New objects are parented to Map, so their local positions share the map's coordinate
            // space.
            obj = Instantiate(_prefab, Map.transform);//创建物品
        }
        
        obj.GetComponent<RectTransform>().localPosition = p;//设置位置
        // Registering here is what makes MoveMap scroll the object and later recycle it.
        MapBlocks.Add(obj);
        // A size of 0 keeps the natural width and returns it; any other size resizes the object
        // and is returned as given, and callers add the result to CreateX.
        if (size != 0)//设置物品大小
        {
            obj.GetComponent<MapBlock>().SetSize(size,n);//设置大小
        }
        else
        {
            size = obj.GetComponent<MapBlock>().GetWidth();
        }
        // Init runs after the position and size are set.
        obj.GetComponent<MapBlock>().Init();
        return size;
    }
    void StartRunTrap2()
    {
        // The guard stops a running wave from restarting, and clearing CanRunTrap2 blocks MoveMap
        // until SetCanRunTrap2 runs after the cooldown.
        if (IsRunTrap2) return;
        IsRunTrap2 = true;
        RunTrap2Count = 0;
        RunTrap2AllCount = 0;
        CanRunTrap2 = false;
    }
    /// <summary>
    /// Grows the next wave's size, ends this wave and schedules the cooldown; RandomDrwMap calls
    /// this 2 s after the wave's last bush.
    /// </summary>
    void StopRunTrap2()
    {
        CurrentTrap2Count += AddTrap2Count;//增加刺刺丛数量
        if (CurrentTrap2Count > MaxTrap2Count)
        {
            CurrentTrap2Count = MaxTrap2Count;
        }
        IsRunTrap2 = false;
        Invoke("SetCanRunTrap2",Trap2IntervalTime);//创建下一波的刺刺丛
    }
    void SetCanRunTrap2()
    {
        CanRunTrap2 = true;
    }
    /// <summary>
    /// Same pattern as StartRunTrap2, but for box waves.
    /// </summary>
    void StartRunTrapObs()
    {
        if (IsRunTrapObs) return;
        IsRunTrapObs = true;
        RunTrapObsCount = 0;
        RunTrapObsAllCount = 0;
        CanRunTrapObs = false;
    }
    /// <summary>
    /// Here the wave ends right after the last box is scheduled, while that box may still be drawn.
    /// </summary>
    void StopRunTrapObs()
    {
        CurrentTrapObsCount += AddTrapObsCount;//增加爆炸框数量
        if (CurrentTrapObsCount > MaxTrapObsCount)
        {
            CurrentTrapObsCount = MaxTrapObsCount;
        }
        IsRunTrapObs = false;
        Invoke("SetCanRunTrapObs", TrapObsIntervalTime);
    }
    void SetCanRunTrapObs()
    {
        CanRunTrapObs = true;
    }
    /// <summary>
    /// Picks the size, works out the scribble corners and brings the pencil down above the start
    /// corner; the box itself is created only once the pencil touches down.
    /// </summary>
    void PencilDrawTrapObs(Vector2 TrapObsPosi)
    {
        // The integer overload of Random.Range gives a size from 50 to 79.
        CurrentTrapObsSize = Random.Range(50,80);//获取爆炸框大小
        // Example: a size of 66 gives n = 30, so the start corner is 30 left of and 30 below the
        // box position, and the end corner lands back on the box position itself.
        float n = (CurrentTrapObsSize - 6) / 2;
        PencilDrawTrapObsPosi = TrapObsPosi;
        PencilDrawTrapObsStartPosi = new Vector2(TrapObsPosi.x-n,TrapObsPosi.y-n);//记录绘制爆炸框的开始位置
        PencilDrawTrapObsEndPosi = new Vector2(PencilDrawTrapObsStartPosi.x + n, PencilDrawTrapObsStartPosi.y + n);//记录绘制爆炸框的结束位置
        Pencil.SetActive(true);
        // The pencil starts at the top pencil height, directly above the start x.
        Pencil.GetComponent<RectTransform>().localPosition = new Vector2(PencilDrawTrapObsStartPosi.x, PencilUpPosi.localPosition.y);
        InvokeRepeating("PencilMoveToTrapObs", 0, 0.01f);
    }
    //移动铅笔——绘制爆炸框
    void PencilMoveToTrapObs()
    {
        Vector2 p = (Vector2)Pencil.GetComponent<RectTransform>().localPosition;
        // Descends 1 local unit per 0.01 s tick until it reaches the start height.
        p.y -= 1;
        Pencil.GetComponent<RectTransform>().localPosition = p;
        if(p.y <= PencilDrawTrapObsStartPosi.y)
        {
            CancelInvoke("PencilMoveToTrapObs");
            Pencil.GetComponent<PencilControl>().WriteDown(() =>
            {
                // The box appears when the pencil touches down, and scribbling starts 0.5 s later.
                CreateTrapObsObj();
                InvokeRepeating("PencilStartDrawTrapObs", 0.5f, 0.01f);
            });
        }
    }
    //创建障碍物件
    void CreateTrapObsObj()
    {
        // The guard keeps a second touchdown from creating another box while one is still being
        // drawn.
        if(TrapObsObj != null)
        {
            return;
        }
        GameObject obj = null;
        if (TrapObsPool.Count > 0)
        {
            obj = TrapObsPool[0];
            TrapObsPool.RemoveAt(0);
            obj.SetActive(true);
        }
        if (obj == null)
        {
            obj = Instantiate(TrapObsPrefab, Map.transform);//创建物品
        }
        // The box is not added to MapBlocks yet, so it stays in place instead of scrolling while
        // it is drawn.
        obj.GetComponent<RectTransform>().localPosition = PencilDrawTrapObsPosi;//设置位置
        
        obj.GetComponent<MapBlock>().Init();
        obj.GetComponent<MapBlock>().SetSize(CurrentTrapObsSize, 5f);
        TrapObsObj = obj;
    }
    /// <summary>
    /// Each tick moves the pencil 0.5 right, zigzags it between the start and end heights and
    /// passes 0.01 to TrapObs.SetFill, until GetFill reports 1 or more.
    /// </summary>
    void PencilStartDrawTrapObs()
    {
        Vector2 p = (Vector2)Pencil.GetComponent<RectTransform>().localPosition;
        p.y += PencilDrawTrapObsMoveSpeed;
        p.x += 0.5f;
        if (TrapObsObj.GetComponent<TrapObs>().GetFill() < 1f)
        {
            if (PencilDrawTrapObsMoveSpeed > 0)
            {
                if (p.y > PencilDrawTrapObsEndPosi.y)
                {
                    PencilDrawTrapObsMoveSpeed = -PencilDrawTrapObsMoveSpeed;
                }
            }else if (PencilDrawTrapObsMoveSpeed < 0)
            { 
                if (p.y < PencilDrawTrapObsStartPosi.y)
                {
                    PencilDrawTrapObsMoveSpeed = -PencilDrawTrapObsMoveSpeed;
                }
            }
            TrapObsObj.GetComponent<TrapObs>().SetFill(0.01f);
        }
        else
        {
            CancelInvoke("PencilStartDrawTrapObs");
            // Registered only now, so the finished box starts scrolling with the map from this
            // point.
            MapBlocks.Add(TrapObsObj);
            //将铅笔升起
            Pencil.GetComponent<PencilControl>().Lift(() =>
            {
                InvokeRepeating("RemoveDrawTrapObsPencil", 0.5f, 0.01f);
            });
            
        }
        Pencil.GetComponent<RectTransform>().localPosition = p;
    }
    //移除 绘制爆炸框的铅笔
    void RemoveDrawTrapObsPencil()
    {
        Vector2 p = (Vector2)Pencil.GetComponent<RectTransform>().localPosition;
        p.y += 1;
        
        if (p.y >= PencilUpPosi.localPosition.y)//铅笔到达了最开始的位置
        {
            CancelInvoke("RemoveDrawTrapObsPencil");
            Pencil.SetActive(false);
            // Clearing both fields lets RandomDrwMap schedule the next box in the wave.
            TrapObsObj = null;
            IsCreateTrapObsObj = false;
        }
        Pencil.GetComponent<RectTransform>().localPosition = p;
    }
    //随机创建地图
    void RandomDrwMap()
    {
        // Every call places one main item at CreateX and may first add a bush or box, an obstacle
        // and a prop; only the main item's width moves CreateX.
        float posiy = FloorPosiY;//创建物品的Y轴坐标
        int count = MapBlocks.Count;//地图上的物品个数
        float posix = CreateX;//创建物品X轴坐标
        // Both arguments are integers, so this is 1 to 99 stored as a float.
        float num = Random.Range(1, 100);
        GameObject pre=null;
        float _x = 0;
        Vector2 p = new Vector2(posix, posiy);//创建物品的坐标
        // During a bush wave a counter counts calls; once it reaches a fresh random 3 to 7 (the
        // integer Range excludes 8), a 50-wide bush replaces this call's road block.
        if (IsRunTrap2 && RunTrap2AllCount <= 50)
        {
            RunTrap2Count++;

            if (RunTrap2Count >= Random.Range(3,8))
            {
                RunTrap2AllCount++;
                pre = Trap2Prefab;
                _x = 50;
                RunTrap2Count = 0;
                // The equality holds on a single call, so the wave end is scheduled once; bushes
                // keep coming during the 2 s delay.
                if(RunTrap2AllCount == CurrentTrap2Count)//结束本波陷阱
                {
                    Invoke("StopRunTrap2",2);
                }
            }
        }

        // During a box wave, once the counter reaches a random 1 to 14, a box is placed 150 to 299
        // units right of the role, at a height between 50 above the role and 50 below the top.
        if (IsRunTrapObs && !IsCreateTrapObsObj)
        {
            RunTrapObsCount += 1;
            if (RunTrapObsCount >= Random.Range(1, 15))
            {
                print("创建" + RunTrapObsAllCount);
                IsCreateTrapObsObj = true;
                RunTrapObsAllCount++;
                RunTrapObsCount = 0;
                Vector2 TrapObsPosi = new Vector2(role.GetComponent<RectTransform>().localPosition.x+Random.Range(150, 300), Random.Range(role.GetComponent<RectTransform>().localPosition.y+50, ScreenTop-50));

                PencilDrawTrapObs(TrapObsPosi);//使用铅笔绘制爆炸框
                // The wave stops as soon as its last box is scheduled.
                if (RunTrapObsAllCount == CurrentTrapObsCount)//结束本波陷阱
                {
                    StopRunTrapObs();
                }
            }
        }
        
        // Outside a bush wave, num 51 to 59 picks a weed trap once weeds are unlocked, and 70 to
        // 79 picks a reed trap once reeds are unlocked and no box wave is running; the widths are
        // random floats up to ScreenWidth.
        if (num > 50 && !IsRunTrap2)
        {
            if(IsRunTrap0 && num > 50 && num < 60)
            {
                pre = TrapPrefab;
                _x = Random.Range(100, ScreenWidth);
            } else if(IsRunTrap1 && num >= 70 && num < 80 && !IsRunTrapObs)
            {
                pre = Trap1Prefab;
                _x = Random.Range(400, ScreenWidth);
            }
        }
        // Any call that picked nothing places a plain road block, 104 wide.
        if (pre == null)//物品
        {
            pre = MapBlockPrefab;
            _x = 104;
        }

        // Obstacles are skipped during bush waves.
        if (!IsRunTrap2)//如果当前创建了刺刺丛陷阱——就不进行障碍创建（防止显示重叠）
        {
            float _top = ScreenTop - 50;//障碍物件最大高度
            int _rr1 = 85;//在新手引导后随机出现概率
            int _ar = 2;//一个屏幕最大障碍数量
            // The chance threshold and the obstacle cap tighten with distance. Example: at 5000
            // the branch above 4380 gives _rr1 65 and _ar 4, so an obstacle appears when the 1 to
            // 99 roll exceeds 65 (34 in 99), and only while fewer than 4 are live; below 1095 the
            // defaults are 85 and 2.
            if (CurrentDistance > 18250)
            {
                _rr1 = 10;
                _ar = 10;
            }
            else if (CurrentDistance > 16425)
            {
                _rr1 = 15;
                _ar = 7;
            }
            else if (CurrentDistance > 12775)
            {
                _rr1 = 20;
                _ar = 7;
            }
            else if (CurrentDistance > 10220)
            {
                _rr1 = 25;
                _ar = 6;
            }
            else if (CurrentDistance > 9490)
            {
                _rr1 = 30;
                _ar = 6;
            }
            else if (CurrentDistance > 8760)
            {
                _rr1 = 35;
                _ar = 6;
            }
            else if (CurrentDistance > 8030)
            {
                _rr1 = 40;
                _ar = 5;
            }
            else if (CurrentDistance > 7300)
            {
                _rr1 = 45;
                _ar = 5;
            }
            else if (CurrentDistance > 6570)
            {
                _rr1 = 50;
                _ar = 5;
            }
            else if (CurrentDistance > 5840)
            {
                _rr1 = 55;
                _ar = 4;
            }
            else if (CurrentDistance > 5110)
            {
                _rr1 = 60;
                _ar = 4;
            }
            else if (CurrentDistance > 4380)
            {
                _rr1 = 65;
                _ar = 4;
            }
            else if (CurrentDistance > 2920)
            {
                _rr1 = 70;
                _ar = 3;

            }
            else if (CurrentDistance > 2555)
            {
                _rr1 = 75;
                _ar = 3;
            }
            else if (CurrentDistance > 1095)
            {
                _rr1 = 80;
            }
            if (CurrentScreenObsCount < _ar && Random.Range(1, 100) > _rr1)//创建附加障碍
            {
                Vector2 pp = p;
                float y;
                // A roll of 8 or 9 out of 1 to 9 (2 in 9) places the obstacle at a random height;
                // otherwise it goes 25 below the role's current height, clamped to the floor at 0.
                if (Random.Range(1, 10) > 7)
                {
                    y = Random.Range(0f, _top);
                }
                else
                {
                    y = role.GetComponent<RectTransform>().localPosition.y - 25;
                }

                if (y < 0)
                {
                    y = 0;
                }
                // On items wider than 200, the obstacle is moved to a random offset from 50 to the
                // width minus 100 inside the item.
                if (_x > 200)
                {
                    pp.x += Random.Range(50, _x - 100);
                }
                pp.y = y;
                CurrentScreenObsCount++;
                // ObstacleScript.Create supplies the prefab, and the size of 50 passed to DrawMap
                // makes it resize the obstacle.
                DrawMap(ObstacleScript.Instance.Create(), pp, 50);
            }
        }

        // Past a distance of 150 a prop appears when the roll exceeds 90 (9 in 99), and past 10000
        // when it exceeds 85 (14 in 99); its width is not added to CreateX.
        float rr = 90;
        if (CurrentDistance > 10000)
        {
            rr = 85;
        }
        if (CurrentDistance > 150 && Random.Range(1, 100) > rr)//创建道具
        {
            Vector2 pp = p;
            pp.y = Random.Range(0f, ScreenTop - 50);
            DrawMap(PropPrefab, pp);
        }

        // Only the main item's width moves CreateX, so the next call starts right after it.
        CreateX += DrawMap(pre, p, _x);//赋值下一次X开始的坐标——就是本次创建物品的宽度
    }
    //绘制地图路线
    void DrawMapRoad()
    {
        float posiy = FloorPosiY;
        float posix=0;
        int count = MapBlocks.Count;
        posix = CreateX;
        Vector2 p = new Vector2(posix, posiy);
        // The plain road used after random generation ends; each block keeps its natural width.
        CreateX += DrawMap(MapBlockPrefab, p);//赋值下一次X开始的坐标
    }

    /// <summary>
    /// Public entry for a boundary collision; the first call freezes scrolling and distance and
    /// starts the sprint meter, while every call pushes the role left and, once the meter is full,
    /// triggers the breakthrough.
    /// </summary>
    public void RoleCollisionBoundary(float Speed)
    {
        if (!IsCollisionBoundary)
        {
            AudioControl.Instance.StopMusic();
            AudioControl.Instance.PlayMusic("EraserSound", null);
            _Sprint.Show();
            IsCollisionBoundary = true;
            // All scroll speeds and distance steps go to 0, so the map and CurrentDistance stop
            // until RoleTriggerBoundary restores the speeds.
            MapMaxMoveSpeed = -0;
            MapMinMoveSpeed = -0;
            MapMoveSpeed = 0;
            AddCurrentDistance = 0;
            MaxAddCurrentDistance = 0;
            MinAddCurrentDistance = 0;
        }
        role.GetComponent<Rigidbody2D>().AddForce(Vector2.left * 200);
        AudioControl.Instance.PlaySound("Sound_Shot");
        // The breakthrough is done through Invoke with 0 s, so it runs on a later frame instead of
        // inside this call.
        if (_Sprint.GetValue() == 1 && !IsShowBroken)
        {
            ShowBroken();
            AudioControl.Instance.PlaySound("Sound_Broken");
            Invoke("RoleTriggerBoundary",0f);
        }
    }
    //减少移动速度
    void ReduMoveSpeed()
    {
        // Each call moves MapMinMoveSpeed 0.2 toward zero and stops repeating once it reaches -1
        // or above; starting from -4, that takes about 15 calls.
        MapMinMoveSpeed += MoveEraserSpeedNum;
        MapMoveSpeed = MapMinMoveSpeed;
        if (MapMinMoveSpeed >= -MoveEraserMinSpeedNum)
        {
            CancelInvoke("ReduMoveSpeed");
        }
    }
    /// <summary>
    /// Runs the breakthrough once: the sprint meter and UI are hidden, the shadow appears and the
    /// role is frozen so that MoveRole can lift it by hand.
    /// </summary>
    public void RoleTriggerBoundary()
    {
        if (IsTriggerBoundary)
        {
            return;
        }
        IsTriggerBoundary = true;
        HideSprint();
        GameUI.SetActive(false);
        ShowShadow();
        role.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
        UpRole = true;
        // The normal scroll returns so that the boundary image moves left; MoveRole turns the rise
        // into a fall once it reaches ScreenLeft. AddCurrentDistance stays 0, so distance no
        // longer grows.
        MapMoveSpeed = -4;
        MapMinMoveSpeed = -4;
        MapMaxMoveSpeed = -6;
        AudioControl.Instance.PlaySound("Sound_Flyby");
    }
    //地图移动
    void MoveMap()
    {
        // The speed is read once so every object scrolls by the same amount this frame.
        float s = MapMoveSpeed;
        UpdateDistanceSpace += Time.deltaTime;
        CurrentDistance += AddCurrentDistance;
        // In story mode the distance goes to Base at most every 0.1 s, and not at all after a
        // boundary collision.
        if (UpdateDistanceSpace >= 0.1f && !IsCollisionBoundary)//0.1秒更新一次距离
        {
            UpdateDistanceSpace = 0;
            if (Base.Instance.GameMode == Base.Story)
            {
                Base.Instance.IsUnlockDistance(CurrentDistance);
            }
        }
        if (!GuideScript.Instance.RunState && CurrentDistance > GuideDistance && !Base.Instance.GetGuideState())
        {
            print("开始新手引导");
            GuideScript.Instance.StartGuide();
        }
        // Once set, these flags stay set for the rest of the round.
        if (!IsRunTrap0 && CurrentDistance > 2920)
        {
            IsRunTrap0 = true;
        }
        if (!IsRunTrap1 && CurrentDistance > 8395)
        {
            IsRunTrap1 = true;
        }
        // A bush wave can start only on a frame where CurrentDistance is an exact multiple of 2000
        // past 12775, with a 4 in 99 roll; with a step of 2, odd distances never land on such a
        // multiple.
        if (CanRunTrap2 && Random.Range(1, 100) > 95 && CurrentDistance > 12775 && CurrentDistance % 2000 == 0 && !IsRunTrapObs)//刺刺丛
        {
            StartRunTrap2();
        }
        else if(CanRunTrapObs && Random.Range(1, 100) > 95 && CurrentDistance >= 21900 && CurrentDistance <= 29000 && !IsRunTrap2)//爆炸框
        {
            StartRunTrapObs();
        }
       
        if (Base.Instance.GameMode == Base.Story)
        {
            if (CurrentDistance >= LastGameDistance && IsRandomMap)//达到一定的距离后后，固定创建物品
            {
                print("剩余100");
                IsRandomMap = false;
            }

            // At LastGameDistance + 50 the boundary and the table background are placed at
            // CreateX, the right edge of generated content, so they scroll in behind the last
            // road.
            if (CurrentDistance >= LastGameDistance + 50 && !IsShowBoundary)
            {
                print("剩余50");
                ShowBoundary();
                ShowTableBg();
            }
        }
        
        if (GuideScript.Instance.RunState)
        {
            // Guide elements scroll by the same step as the map.
            GuideScript.Instance.Move(s);
        }

        // Each item is recycled once it is 1.5 of its own widths past the left edge; i-- makes up
        // for the list shifting after removal.
        for (int i = 0; i < MapBlocks.Count; i++)
        {
            GameObject g = MapBlocks[i];
            Vector2 p = (Vector2)g.GetComponent<RectTransform>().localPosition;
            p.x += s;
            g.GetComponent<RectTransform>().localPosition = p;
            if (p.x < ScreenLeft - g.GetComponent<MapBlock>().GetWidth() * 1.5f)
            {
                RemoveMapBlock(g);
                i--;
            }
        }

        // Collected points are not recycled here; CollectBursh removes them.
        for (int i = 0; i < Brushs.Count; i++)
        {
            GameObject g = Brushs[i];
            Vector2 p = (Vector2)g.GetComponent<RectTransform>().localPosition;
            p.x += s;
            g.GetComponent<RectTransform>().localPosition = p;
            if (!g.GetComponent<Brush>().GetCollectState())
            {
                if (p.x < ScreenLeft)
                {
                    RemovePoint(g);
                    i--;
                }
            }
        }
        for (int i = 0; i < GhostArr.Count; i++)
        {
            GameObject g = GhostArr[i];
            Vector2 p = (Vector2)g.GetComponent<RectTransform>().localPosition;
            // Ghosts move at half the map speed.
            p.x += s/2;
            g.GetComponent<RectTransform>().localPosition = p;
            if (p.x < ScreenLeft)
            {
                RemoveGhost(g);
                i--;
            }
        }
        if (IsShowBoundary)//边界图片移动
        {
            Vector2 p = (Vector2)BoundaryImg.GetComponent<RectTransform>().localPosition;
            p.x += s;
            BoundaryImg.GetComponent<RectTransform>().localPosition = p;
        }
        if (IsShowTableBg)
        {
            Vector2 p = (Vector2)TableBgImg.GetComponent<RectTransform>().localPosition;
            // The table background stops at ScreenLeft. The return skips the broken-hole scroll
            // and the CreateX update for this frame, and the Invoke repeats each frame until
            // SetShowTableBgFalse runs and cancels the rest.
            if (p.x <= ScreenLeft)
            {
                Invoke("SetShowTableBgFalse", 0.5f);
                p.x = ScreenLeft;
                TableBgImg.GetComponent<RectTransform>().localPosition = p;
                return;
            }
            else
            {
                p.x += s;
                TableBgImg.GetComponent<RectTransform>().localPosition = p;
            }
        }
        if (IsShowBroken)
        {
            Vector2 p = (Vector2)_Broken.GetComponent<RectTransform>().localPosition;
            p.x += s;
            _Broken.GetComponent<RectTransform>().localPosition = p;
        }
        
        // Keeps CreateX level with the scrolled content, so Update knows how far ahead the map
        // extends.
        CreateX += s;//赋值下一次X开始的坐标

    }
    void SetShowTableBgFalse()
    {
        // Cancels the extra Invokes queued by MoveMap on every frame the background sat at the
        // left edge.
        CancelInvoke("SetShowTableBgFalse");
        IsShowTableBg = false;
    }
    //移除物品
    void RemoveMapBlock(GameObject obj)
    {
        // The name from MapBlock picks the pool; an object with any other name is removed and
        // hidden but not pooled.
        string name = obj.GetComponent<MapBlock>().GetName();
        if (name == "MapBlock")//普通物品
        {
            MapBlocksPool.Add(obj);
        }else if(name == "Trap")//陷阱——野草丛
        {
            TrapPool.Add(obj);
        }else if(name == "Trap1")//陷阱——芦苇-花朵
        {
            Trap1Pool.Add(obj);
        }else if(name == "Trap2")//陷阱——刺刺丛
        {
            Trap2Pool.Add(obj);
        }else if(name == "TrapObs")//陷阱——障碍
        {
            // A drawn box may have fallen or rotated under physics, so it is made static and
            // upright before it is pooled.
            obj.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;//设置刚体类型
            obj.GetComponent<RectTransform>().rotation = Quaternion.Euler(0,0,0);//初始化旋转度数
            TrapObsPool.Add(obj);
        }
        else if (name == "Obstacle")//障碍
        {
            ObstaclePool.Add(obj);
            // Frees a slot under the obstacle cap in RandomDrwMap.
            CurrentScreenObsCount--;
        }else if (name == "Prop")//道具
        {
            PropPool.Add(obj);
        }
        MapBlocks.Remove(obj);
        obj.SetActive(false);
    }
    public long GetGameDistance()
    {
        return CurrentDistance;//获取游戏中所走的路程数
    }
    public int GetStarCount()
    {
        return StarCount;//返回星星吸收个数
    }
    //隐藏一些东西
    void HideSomeThing()
    {
        _Broken.SetActive(false);
        _Shadow.SetActive(false);
        DesktopImg.SetActive(false);
        Flee0Img.SetActive(false);
        Flee1Img.SetActive(false);
        BoundaryImg.SetActive(false);
        TableBgImg.SetActive(false);
        IsShowBoundary = false;
    }
    /// <summary>
    /// Anchored at CreateX so the boundary appears just past the last generated road.
    /// </summary>
    void ShowBoundary()
    {
        BoundaryImg.SetActive(true);
        Vector2 p = (Vector2)BoundaryImg.transform.localPosition;
        p.x = CreateX;
        BoundaryImg.transform.localPosition = p;
        IsShowBoundary = true;
    }
    /// <summary>
    /// The shadow sits on the floor (y 0) under the role; MoveShadow keeps it there.
    /// </summary>
    void ShowShadow()
    {
        _Shadow.SetActive(true);
        _Shadow.transform.localPosition = new Vector2(role.transform.localPosition.x, 0);
        IsShowShadow = true;
    }
    /// <summary>
    /// The hole is placed where the role broke through and then scrolls with the map.
    /// </summary>
    void ShowBroken()
    {
        _Broken.SetActive(true);
        _Broken.transform.localPosition = role.transform.localPosition;
        IsShowBroken = true;
    }
    void ShowTableBg()
    {
        TableBgImg.SetActive(true);
        Vector2 p = (Vector2)TableBgImg.transform.localPosition;
        p.x = CreateX;
        TableBgImg.transform.localPosition = p;
        IsShowTableBg = true;
    }
    //显示逃离效果
    void ShowFlee()
    {
        AudioControl.Instance.PlayMusic("Music_xingguangshanshan", null);
        // Begins the fade chain: flee image 0, then flee image 1, then the desktop, each
        // ShowFleeSpeed seconds after the previous one is fully opaque.
        Invoke("ShowFlee0", ShowFleeSpeed);
    }
    void ShowFlee0()
    {
        Flee0Img.SetActive(true);
        Color c = Flee0Img.GetComponent<Image>().color;
        c.a = 0;
        Flee0Img.GetComponent<Image>().color = c;
        InvokeRepeating("Flee0ChangeColor", 0, 0.1f);
    }
    void Flee0ChangeColor()
    {
        Color c = Flee0Img.GetComponent<Image>().color;
        // Alpha rises 0.05 per 0.1 s tick, so about 20 ticks (2 s) to opaque, while the role loses
        // 0.1 per tick and is fully transparent after about 10.
        c.a += 0.05f;
        Flee0Img.GetComponent<Image>().color = c;
        Color c1 = role.GetComponent<Image>().color;
        c1.a -= 0.1f;
        role.GetComponent<Image>().color = c1;
        if (c.a >= 1)
        {
            TableBgImg.SetActive(false);
            role.gameObject.SetActive(false);
            CancelInvoke("Flee0ChangeColor");
            Invoke("ShowFlee1", ShowFleeSpeed);
        }
    }
    void ShowFlee1()
    {
        Flee1Img.SetActive(true);
        Color c = Flee1Img.GetComponent<Image>().color;
        c.a = 0;
        Flee1Img.GetComponent<Image>().color = c;
        InvokeRepeating("Flee1ChnageColor", 0, 0.1f);
    }
    void Flee1ChnageColor()
    {
        Color c = Flee1Img.GetComponent<Image>().color;

        c.a += 0.05f;
        Flee1Img.GetComponent<Image>().color = c;
        if (c.a >= 1)
        {
            // The earlier layer is hidden only once the new one fully covers it.
            Flee0Img.SetActive(false);
            CancelInvoke("Flee1ChnageColor");

            Invoke("ShowDesktop", ShowFleeSpeed);

        }
    }
    void ShowDesktop()
    {
        DesktopImg.SetActive(true);
        Color c = DesktopImg.GetComponent<Image>().color;
        c.a = 0;
        DesktopImg.GetComponent<Image>().color = c;
        InvokeRepeating("DesktopChangeColor", 0, 0.1f);
    }
    void DesktopChangeColor()
    {
        Color c = DesktopImg.GetComponent<Image>().color;
        c.a += 0.05f;
        DesktopImg.GetComponent<Image>().color = c;
        // Last stage of the chain; nothing further is scheduled.
        if (c.a >= 1)
        {
            Flee1Img.SetActive(false);
            CancelInvoke("DesktopChangeColor");
        }
    }

    //点击鼠标左键
    void MouseClick()
    {
        // A press adds to the sprint meter after a boundary hit, checks for a double tap and
        // starts a stroke from the press position with a fresh stroke count.
        if (Input.GetMouseButtonDown(0))
        {
            if (IsCollisionBoundary)//如果已经碰到了红线
            {
                _Sprint.Add();//增加进度条的长度
            }
            // Example: presses at 10.00 s and 10.20 s are 0.2 s apart, under 0.25, so the role
            // boosts unless it is already boosted or invincible; the time is always updated, so
            // each press is compared with the one before it.
            if (LastButtonDownTime != -1)
            {
                float t = Time.realtimeSinceStartup;
                if (t - LastButtonDownTime < 0.25f
                   && !role.GetAddSpeedState()
                   && !role.GetInvincible())
                {
                    RoleAddSpeed();
                }

                LastButtonDownTime = t;
            }
            else
            {
                LastButtonDownTime = Time.realtimeSinceStartup;
            }

            IsPress = true;
            MousePosi = Input.mousePosition;
            NowUserBrushCount = 0;
        }
        if (Input.GetMouseButtonUp(0))
        {
            IsPress = false;
        }
    }
    //点击手机
    void TouchClick()
    {
        // Only a single touch counts; with two or more fingers, presses and releases are ignored.
        if (Input.touchCount == 1)
        {
            if (Input.touches[0].phase == TouchPhase.Began)
            {
                if (IsCollisionBoundary)//如果已经碰到了红线
                {
                    _Sprint.Add();//增加进度条的长度
                    
                    // A touch that fills the sprint meter also starts the breakthrough here.
                    if (_Sprint.GetValue() == 1 && !IsShowBroken)
                    {
                        ShowBroken();
                        AudioControl.Instance.PlaySound("Sound_Broken");
                        Invoke("RoleTriggerBoundary", 0f);
                    }
                }
                if (LastButtonDownTime != -1)
                {
                    float t = Time.realtimeSinceStartup;
                    if (t - LastButtonDownTime < 0.25f
                       && !role.GetAddSpeedState()
                       && !role.GetInvincible())
                    {
                        RoleAddSpeed();
                    }

                    LastButtonDownTime = t;
                }
                else
                {
                    LastButtonDownTime = Time.realtimeSinceStartup;
                }

                IsPress = true;
                MousePosi = Input.touches[0].position;
                NowUserBrushCount = 0;
            }
            if (Input.touches[0].phase == TouchPhase.Ended)
            {
                IsPress = false;
            }
        }
    }
    //绘制线
    void Draw()
    {
        // Samples at most once every 0.03 s of frame time.
        DrawFP += Time.deltaTime;
        if (DrawFP <= 0.03f)
        {
            return;
        }
        DrawFP = 0;
        Vector2 LastPosi=Vector2.zero;//上一个坐标
        if (Device == 0)
        {
            // A sample is taken only while pressed, after the pointer has moved and while brush
            // remains; the previous sample becomes the start of the segment.
            if (IsPress && Input.mousePosition != (Vector3)MousePosi && SurBrushCount > 0)//两点不一样
            {
                LastPosi = MousePosi;
                //记录最后位置
                MousePosi = Input.mousePosition;
            }
            else return;
        }
        else
        {
            if (IsPress && Input.touches[0].position != MousePosi && SurBrushCount > 0)//两点不一样
            {
                LastPosi = MousePosi;
                //记录最后位置
                MousePosi = Input.touches[0].position;
            }
            else return;
        }

        // Draws the new endpoint and then fills in the gap from the previous sample.
        DrawPoint(MousePosi);
        LerpDraw(LastPosi, MousePosi);
    }

    //线性插值
    void LerpDraw(Vector2 Last, Vector2 Now)
    {
        // Example: a distance of 35 gives n = 3, with points 10, 20 and 30 along the segment; at
        // exactly 30, the third point lands on Now, which Draw has already drawn.
        float dist = Vector2.Distance(Now, Last);
        if (dist < LerpDist)
        {
            return;
        }
        Vector2 dir = (Now - Last).normalized;

        int n = (int)(dist / LerpDist);
        for (int i = 0; i < n; i++)
        {
            Vector2 posi = Last + dir * (i + 1) * LerpDist;
            DrawPoint(posi);
        }
    }
    //绘制点
    void DrawPoint(Vector2 InputPosi)
    {
        // Every point costs one brush, so a stroke stops adding points once SurBrushCount reaches
        // 0.
        if (SurBrushCount <= 0)
        {
            return;
        }
        GameObject obj = null;
        if (BrushsPool.Count > 0)
        {
            obj = BrushsPool[0];
            BrushsPool.RemoveAt(0);
            obj.SetActive(true);
        }
        if (obj == null)
        {
            obj = Instantiate(Brush, BrushContainer.transform);
        }
        ReduBrush();
        // Input is in screen pixels; converting it through the main camera gives the world
        // position for the point.
        Vector2 p = Camera.main.ScreenToWorldPoint(InputPosi);
        obj.transform.position = p;
        obj.GetComponent<Brush>().Init();
        // Guards against listing a point twice if it was both pooled and still listed.
        if (Brushs.Contains(obj))
        {
            print("已经有P");
            return;
        }
        Brushs.Add(obj);
    }
    //移除绘制的点
    void RemovePoint(GameObject point)
    {
        // Removing from Brushs stops MoveMap from scrolling the point; the Contains check keeps it
        // from entering the pool twice.
        Brushs.Remove(point);
        if (!BrushsPool.Contains(point))
        {
            BrushsPool.Add(point);
        }
        else
        {
            print("我早就有了");
        }
        
        point.SetActive(false);
    }
    /// <summary>
    /// Moves a ghost from the visible list to the pool and hides it.
    /// </summary>
    void RemoveGhost(GameObject ghost)
    {
        GhostPool.Add(ghost);
        GhostArr.Remove(ghost);
        ghost.SetActive(false);
    }
    //隐藏冲刺进度条
    void HideSprint()
    {
        _Sprint.Hide();
    }
    //移动角色
    void MoveRole()
    {
        // The role spins 12 degrees per frame whatever its state.
        role.GetComponent<Rigidbody2D>().rotation -= 12f;
        Vector2 p = (Vector2)role.GetComponent<Rigidbody2D>().transform.localPosition;
        float px = p.x;
        // After the breakthrough the role rises faster each frame (acceleration +0.1) while the
        // shadow shrinks by 0.002 per frame; once the boundary image reaches ScreenLeft it turns
        // to fall with acceleration dropping by 0.15 per frame, drifts 0.5 right per frame, and
        // the shadow grows by 0.003 per frame, clamped between 0.2 and 1.
        if (UpRole)//角色开始上升
        {
            if (IsStopUpRole)
            {
                acceleration -= 0.15f;
                accelerationScale = 0.001f;
            }
            else
            {
                acceleration += 0.1f;
            }
            p.y += UpRoleSpeed + acceleration;
            p.x += UpRoleMoveXSpeed;
            role.GetComponent<Rigidbody2D>().transform.localPosition = p;
            float s = _Shadow.GetComponent<RectTransform>().localScale.x;//阴影缩放比例
            s += ScaleSpeed + accelerationScale;
            if (s <= MoveEraserSpeedNum)
            {
                s = MoveEraserSpeedNum;//阴影最小的大小
            }
            if (s > 1)
            {
                s = 1;
            }
            _Shadow.GetComponent<RectTransform>().localScale = new Vector2(s, s);//改变阴影的大小
            if (!IsStopUpRole && BoundaryImg.GetComponent<RectTransform>().localPosition.x <= ScreenLeft)
            {
                IsStopUpRole = true;
                acceleration = 0;
                UpRoleMoveXSpeed = 0.5f;
                UpRoleSpeed = -UpRoleSpeed;
                ScaleSpeed = -ScaleSpeed;
            }
            // Landing pauses the game, which sets GameState false, so Update stops calling
            // MoveRole and this branch runs once.
            if (p.y <= 0)//角色落到了桌子
            {
                GamePause();
                role.SplashDown();
                _Shadow.SetActive(false);
                AudioControl.Instance.StopSound();
                AudioControl.Instance.PlaySound("Sputtering_01");
                Invoke("ShowFlee", 0.5f);
            }
        }
        else if (px < -0.5f)
        {
            role.GetComponent<Rigidbody2D>().AddForce(Vector2.right);
        }
        else if (px > 0)
        {
            Vector2 v = role.GetComponent<Rigidbody2D>().velocity;
            if (v.x > 0)
            {
                v.x -= 0.1f;
                role.GetComponent<Rigidbody2D>().velocity = v;
            }
            else
            {
                // A role right of 0 that is not moving right returns early, which skips the shadow
                // update.
                return;
            }
        }
        if (IsShowShadow)
        {
            MoveShadow();
        }

    }
    //移动影子
    void MoveShadow()
    {
        _Shadow.transform.localPosition = new Vector2(role.transform.localPosition.x, 0);
    }
    //角色获取到道具
    public void GetProp(GameObject p,int PropId)
    {
        // A prop flagged UnRemove is only hidden; it stays in MapBlocks, keeps scrolling while
        // inactive and is recycled by MoveMap off screen.
        if (!p.GetComponent<Prop>().UnRemove)
        {
            RemoveMapBlock(p);
        }
        else
        {
            p.SetActive(false);
        }
        if (PropId == 0)//笔刷道具
        {
            GetBrushProp();
        }
        else if (PropId == 1)//星星道具
        {
            //无敌道具
            StarCount++;
            MapMoveSpeed = MapMaxMoveSpeed;//快速移动
            MoveEraserSpeed = -MoveEraserMinSpeedNum;//橡皮擦后退
            CancelInvoke("LoseInvincibe");//重新设置无敌时间
            role.SetInvincible(true);

            Invoke("LoseInvincibe", InvincibeTime);
        }
        AudioControl.Instance.PlaySound("coin1");
    }
    /// <summary>
    /// Ends a star: the base scroll speed and distance step return and invincibility is removed.
    /// </summary>
    void LoseInvincibe()
    {
        MapMoveSpeed = MapMinMoveSpeed;//恢复原速度
        AddCurrentDistance = MinAddCurrentDistance;
        role.SetInvincible(false);
    }

    //角色进行加速
    void RoleAddSpeed()
    {
        // Each boost lasts 0.5 s after the latest double tap, since a new boost cancels the
        // pending end.
        bool IsStatrt = IsCollisionBoundary;
        MapMoveSpeed = MapMaxMoveSpeed;//快速移动
        AddCurrentDistance = MaxAddCurrentDistance;
        MoveEraserSpeed = -MoveEraserMinSpeedNum;//橡皮擦后退
        CancelInvoke("RoleDispayAddSpeed");//重新设置加速时间
        //显示角色加速
        role.AddSpeed();//设置角色加速的状态
        Invoke("RoleDispayAddSpeed",0.5f);
    }
    /// <summary>
    /// If the role is invincible when the boost ends, the fast speed is kept and the star's timer
    /// restores it later.
    /// </summary>
    void RoleDispayAddSpeed()
    {
        if (role.GetInvincible())//如果当前是无敌状态，就结束角色加速
        {
            role.CancelAddSpeed(false);

            return;
        }
        MapMoveSpeed = MapMinMoveSpeed;//恢复原速度
        AddCurrentDistance = MinAddCurrentDistance;
        role.CancelAddSpeed(true);//结束角色加速的状态
    }
    /// <summary>
    /// A heart adds HeartToBrushValue through AddBrush.
    /// </summary>
    public void GetBrushProp()
    {
        AddBrush(HeartToBrushValue);
    }
    //角色吃到障碍
    public void GetObstacle()
    {
        AudioControl.Instance.PlaySound("coin1");
        AddBrush(ObsToBrushValue);
    }

    //获取池子中的幻影原样
    public GameObject GetGhostPoolObj()
    {
        // Returns null when the pool is empty, so the caller has to create its own ghost object.
        if (GhostPool.Count > 0)
        {
            GameObject o = GhostPool[0];
            GhostPool.RemoveAt(0);
            o.SetActive(true);
            return o;
        }
        else
        {
            return null;
        }
    }
    //添加幻影效果
    public void AddGhostEffect(GameObject obj)
    {
        // A registered ghost scrolls in MoveMap and fades through RemoveGhostEffect.
        GhostArr.Add(obj);
    }
    //渐渐变透明
    public void RemoveGhostEffect()
    {
        if (GhostArr.Count > 0)
        {
            // Walks backwards because ChnageGhostColor can remove the current entry from GhostArr.
            for (int i = GhostArr.Count - 1; i >= 0; i--)
            {
                GameObject o = GhostArr[i];
                ChnageGhostColor(o, i);
            }
        }
    }
    //改变幻影颜色
    void ChnageGhostColor(GameObject obj, int index)
    {
        Color c = obj.GetComponent<Image>().color;
        // Alpha drops 0.1 per call; at 0 or below the ghost is pooled with alpha reset to 1, so it
        // comes back opaque when reused.
        c.a -= 0.1f;
        if (c.a <= 0)//透明程度消失后
        {
            GhostArr.Remove(obj);
            GhostPool.Add(obj);
            c.a = 1;
            obj.GetComponent<Image>().color = c;
            obj.SetActive(false);
        }
        else
        {
            obj.GetComponent<Image>().color = c;
        }

    }

    //初始化笔刷数值
    void InitBursh()
    {
        // Refills to full capacity at the start and after each revive.
        SurBrushCount = BrushCount;
        UpdateText_SurBrush();
    }
    //减少笔刷数值
    void ReduBrush()
    {
        // No lower bound is applied here; DrawPoint checks SurBrushCount before calling this.
        SurBrushCount--;
        UpdateText_SurBrush();
        NowUserBrushCount++;
    }
    //增加笔刷数值
    public void AddBrush(int num)
    {
        // Example: capacity 400, remaining 395, heart 15 with Conversion 1 gives 410, which is
        // clamped to 400.
        SurBrushCount += (num * Conversion);//增加笔刷数值（增加幸运抽奖的倍数）
        if (SurBrushCount > BrushCount)
        {
            SurBrushCount = BrushCount;//防止增加的笔刷值导致超过属性中的初始化笔刷数值
        }
        UpdateText_SurBrush();
    }
    /// <summary>
    /// The heart fill shows the remaining fraction; for example, 100 of 400 gives 0.25.
    /// </summary>
    void UpdateText_SurBrush()
    {
        //计算剩余笔刷的比例、剩余笔刷数量 / 当前属性中初始化笔刷数值
        HeartImg.fillAmount = (float)SurBrushCount / BrushCount;
    }
    //吸收笔刷获取笔刷
    public void CollectBursh(GameObject b)
    {
        // The point goes back to the pool before adding the single collected value times
        // Conversion.
        RemovePoint(b);
        AddBrush(BrushToBrushValue);
    }
    //引导绘制线条
    public void GuideClick()
    {
        // While guide step 0 is active, input and drawing run from here.
        if (!GuideScript.Instance.Guide0Stop)
        {
            if (Device == 0)
            {
                MouseClick();
            }
            else
            {
                TouchClick();
            }
            Draw();
        }
        
        // Releasing the press ends guide step 0.
        if (Input.GetMouseButtonUp(0) || (Input.touches.Length != 0 && Input.touches[0].phase == TouchPhase.Ended))
        {
            //角色绘制的线条离开后，开始继续未开始的引导步骤
            if (GuideScript.Instance.Guide0State && !GuideScript.Instance.Guide0Stop)
            {
                print("停止");
                GuideScript.Instance.StopGuide0();
            }
        }
        // A double tap during guide step 1 ends that step and boosts; any press during steps 2 or
        // 3 ends them, and a new stroke starts from the mouse position.
        if (Input.GetMouseButtonDown(0))
        {
            //引导开始绘制
            if (GuideScript.Instance.Guide1State && !GuideScript.Instance.Guide1Stop)
            {
                if (LastButtonDownTime != -1)
                {
                    float t = Time.realtimeSinceStartup;
                    if (t - LastButtonDownTime < 0.25f
                       && !role.GetAddSpeedState()
                       && !role.GetInvincible())
                    {
                        if (!GuideScript.Instance.Guide1Stop)
                        {
                            GuideScript.Instance.StopGuide1();
                        }
                        RoleAddSpeed();
                    }

                    LastButtonDownTime = t;
                }
                else
                {
                    LastButtonDownTime = Time.realtimeSinceStartup;
                }
            }
            if (GuideScript.Instance.Guide2State && !GuideScript.Instance.Guide2Stop)
            {
                GuideScript.Instance.StopGuide2();
            }

            if (GuideScript.Instance.Guide3State && !GuideScript.Instance.Guide3Stop)
            {
                GuideScript.Instance.StopGuide3();
            }
            IsPress = true;
            MousePosi = Input.mousePosition;
            NowUserBrushCount = 0;
        }
    }
    void Update()
    {
        // Space toggles pause, the same as the pause button.
        if (Input.GetKeyDown(KeyCode.Space))
        {

            ChangeGameState();
        }

        // Runs even while paused; the eraser is stopped only by IsMoveEraser.
        MoveEraser();
           
        if (GuideScript.Instance.Guide0State || GuideScript.Instance.Guide1State)
        {
            if (GuideScript.Instance.RunState)
            {
                GuideClick();
            }
        }
        // Adds one brush (times Conversion) every second; this sits before the GameState check, so
        // it also refills while paused.
        ReviveBrushTime += Time.deltaTime;
        if (ReviveBrushTime>=1)//每一秒添加一个笔刷
        {
            AddBrush(BrushToBrushValue);
            ReviveBrushTime = 0;
        }
        if (!GameState) return;
        
        // Player input and drawing are handled once the guide has been completed, or during guide
        // steps 0 and 1.
        if (Base.Instance.GetGuideState() || GuideScript.Instance.Guide0State || GuideScript.Instance.Guide1State)
        {
            if (Device == 0)
            {
                MouseClick();
            }
            else
            {
                TouchClick();
            }
            Draw();//绘制
        }
        
        MoveMap();
        MoveRole();//移动角色

        // Adds one item per frame until the content reaches twice ScreenRight; for example, with a
        // width of 1920, generation continues until CreateX reaches 1920, a full screen past the
        // right edge.
        if(CreateX < ScreenRight * 2)
        {
            if (IsRandomMap)
            {
                RandomDrwMap();
            }
            else
            {
                DrawMapRoad();
            }
        }
        
    }


}
