/*
 * Spawns fruit on a grid under FoodRoot. Awake stores the first instance as the static singleton,
 * and Start finds FoodRoot and then spawns the first fruit. CreateFood picks a random type,
 * instantiates its prefab and draws random grid cells until isSnakeLocation finds no clash with
 * the snake positions in PublicValue.posList or with the current level's obstacle table. It then
 * shows the chosen type's sprite and name in the next-fruit preview.
 */
using UnityEngine;
using UnityEngine.UI;
using MyPublic;

public class FoodCreator : MonoBehaviour
{
    /// <summary>
    /// Set only by the first Awake; later instances leave it unchanged, so Instance keeps returning
    /// the first one.
    /// </summary>
    private static FoodCreator instance;
    private Transform foodHolder;
    
    // x轴左右两侧分别限制范围 13个格子
    private int xMinLimit = 6;
    private int xMaxLimit = 6;
    // y轴下落限制范围 18个格子
    private int yMinLimit = 9;
    /// <summary>
    /// With yMinLimit 9 and yMaxLimit 8, rows run from -9 to 8, one more row below the centre than
    /// above.
    /// </summary>
    private int yMaxLimit = 8;
    // 每步跨度
    private int step = 53;

    /// <summary>
    /// Index-aligned with foodSprites: sprite type i uses prefab i, except the last type, which
    /// borrows a random earlier prefab.
    /// </summary>
    public GameObject[] foodPrefabs = new GameObject[7];
    public Sprite[] foodSprites = new Sprite[7];

    public static FoodCreator Instance
    {
        get
        {
            return instance;
        }
    }

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        // FoodRoot must exist in the scene by Start, because CreateFood parents every fruit under
        // it.
        foodHolder = GameObject.Find("FoodRoot").transform;
        CreateFood();
    }

    // 创建水果
    public void CreateFood()
    {
        // 随机生成水果类型
        int type = UnityEngine.Random.Range(0, foodSprites.Length);

        GameObject food;
        // 前六种水果为常见水果，最后一种水果为随机生成
        if (type == foodSprites.Length - 1) {
            // The integer Random.Range excludes its upper bound, so with 7 sprites this picks
            // prefab 0 to 5; the last type gets one of the first six prefabs but keeps its own
            // sprite below.
            food = Instantiate(foodPrefabs[Random.Range(0, foodSprites.Length - 1)]);
        }
        else {
            food = Instantiate(foodPrefabs[type]);
        }
       
        // 设置水果种类
        food.GetComponent<Image>().sprite = foodSprites[type];
        // Passing false keeps the prefab's local layout relative to FoodRoot instead of preserving
        // its world placement.
        food.transform.SetParent(foodHolder, false);

        Vector3 foodPos = new Vector3(2000, 2000, 0);
        // 出生位置随机生成，水果降落方块不能落在正在运动的蛇的位置
        do {
            // 随机生成水果的 x 坐标
            int x = Random.Range(-xMinLimit, xMaxLimit + 1);
            // The upper bound is exclusive, hence the +1: x covers -6 to 6 and y covers -9 to 8.
            int y = Random.Range(-yMinLimit, yMaxLimit + 1);
            // The half-cell offset is 26.5, as for the snake and the obstacles. For example, x=2,
            // y=-1 gives (106, -26.5).
            foodPos = new Vector3(x * step, y * step + step / 2f, 0);
        } while (isSnakeLocation(foodPos));
        // 设置水果的位置
        food.transform.localPosition = foodPos;
        // 设置原始图片上的水果图片
        GameObject.Find("Canvas/ControlPanel/GameArea/next_img").GetComponent<Image>().sprite = foodSprites[type];
        // Indexed by type, so its order must match foodSprites and foodPrefabs.
        string[] fruitNameDictionary = new string[] { "正常水果", "加速水果", "减速水果", "穿墙水果", "反向水果", "逆转水果", "未知水果" };
        GameObject.Find("Canvas/ControlPanel/GameArea/next_text").GetComponent<Text>().text = fruitNameDictionary[type];
    }

    // 查看水果降落方块位置是否和蛇的位置冲突
    private bool isSnakeLocation(Vector3 foodPos) {
        // 蛇部分的位置
        int i;
        // A candidate is rejected if it is within 106 units (two 53-unit steps) of a segment on
        // both axes, which keeps fruit out of the 5×5 cells around each segment. Only the first
        // posListLen entries are checked.
        for(i = 0; i < PublicValue.posListLen; i++) {
            if(System.Math.Abs(foodPos.x - PublicValue.posList[i].x) <= 106f && System.Math.Abs(foodPos.y - PublicValue.posList[i].y) <= 106f) {
                return true;
            }
        }

        // 障碍物部分的位置
        int level = PublicValue.level;
        // 2关
        if(level == 2) {
            // Length / 2 is the row count when each row holds just an (x, y) grid pair. An
            // obstacle at (c, r) sits at (c*53, r*53+26.5), the same half-step offset as fruit,
            // and the 10-unit tolerance matches only that exact cell. Levels outside 2 to 9 check
            // no obstacles.
            for (i = 0; i < PublicValue.block_level2.Length / 2; i++)
            {
                if (System.Math.Abs(foodPos.x - PublicValue.block_level2[i, 0] * step) <= 10f && System.Math.Abs(foodPos.y - (PublicValue.block_level2[i, 1] * step + 26.5f)) <= 10f)
                {
                    return true;
                }
            }
        }
        // 3关
        if(level == 3) {
            for (i = 0; i < PublicValue.block_level3.Length / 2; i++)
            {
                if (System.Math.Abs(foodPos.x - PublicValue.block_level3[i, 0] * step) <= 10f && System.Math.Abs(foodPos.y - (PublicValue.block_level3[i, 1] * step + 26.5f)) <= 10f)
                {
                    // Only the level-3 branch logs the clashing candidate and obstacle coordinates
                    // before rejecting.
                    Debug.Log(string.Format("foodPos.x={0}", foodPos.x));
                    Debug.Log(string.Format("foodPos.y={0}", foodPos.y));
                    Debug.Log(string.Format("PublicValue.block_level3[i, 0] * 53={0}", PublicValue.block_level3[i, 0] * 53));
                    Debug.Log(string.Format("PublicValue.block_level3[i, 1] * 53 + 26.5f={0}", PublicValue.block_level3[i, 1] * 53 + 26.5f));
                    return true;
                }
            }
        }
        // 4关
        if(level == 4) {
            for (i = 0; i < PublicValue.block_level4.Length / 2; i++)
            {
                if (System.Math.Abs(foodPos.x - PublicValue.block_level4[i, 0] * step) <= 10f && System.Math.Abs(foodPos.y - (PublicValue.block_level4[i, 1] * step + 26.5f)) <= 10f)
                {
                    return true;
                }
            }
        }
        // 5关
        if (level == 5)
        {
            for (i = 0; i < PublicValue.block_level5.Length / 2; i++)
            {
                if (System.Math.Abs(foodPos.x - PublicValue.block_level5[i, 0] * step) <= 10f && System.Math.Abs(foodPos.y - (PublicValue.block_level5[i, 1] * step + 26.5f)) <= 10f)
                {
                    return true;
                }
            }
        }
        // 6关
        if (level == 6)
        {
            for (i = 0; i < PublicValue.block_level6.Length / 2; i++)
            {
                if (System.Math.Abs(foodPos.x - PublicValue.block_level6[i, 0] * step) <= 10f && System.Math.Abs(foodPos.y - (PublicValue.block_level6[i, 1] * step + 26.5f)) <= 10f)
                {
                    return true;
                }
            }
        }
        // 7关
        if (level == 7)
        {
            for (i = 0; i < PublicValue.block_level7.Length / 2; i++)
            {
                if (System.Math.Abs(foodPos.x - PublicValue.block_level7[i, 0] * step) <= 10f && System.Math.Abs(foodPos.y - (PublicValue.block_level7[i, 1] * step + 26.5f)) <= 10f)
                {
                    return true;
                }
            }
        }
        // 8关
        if (level == 8)
        {
            for (i = 0; i < PublicValue.block_level8.Length / 2; i++)
            {
                if (System.Math.Abs(foodPos.x - PublicValue.block_level8[i, 0] * step) <= 10f && System.Math.Abs(foodPos.y - (PublicValue.block_level8[i, 1] * step + 26.5f)) <= 10f)
                {
                    return true;
                }
            }
        }
        // 9关
        if (level == 9)
        {
            for (i = 0; i < PublicValue.block_level9.Length / 2; i++)
            {
                if (System.Math.Abs(foodPos.x - PublicValue.block_level9[i, 0] * step) <= 10f && System.Math.Abs(foodPos.y - (PublicValue.block_level9[i, 1] * step + 26.5f)) <= 10f)
                {
                    return true;
                }
            }
        }

        // The cell clashes with neither the snake nor the current level's obstacles, so the
        // do-while loop accepts it.
        return false;
    }
}
