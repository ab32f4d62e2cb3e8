/*
 * Spawns a copy of HpObj as a health bar, keeps it DispPosY above this object and turned to the
 * main camera every frame, and scales its HpNow child to the fraction passed to Set. The static
 * EnemyCount rises in Start and falls in OnDestroy while the bar exists.
 */
using UnityEngine;

public class HpDisp : MonoBehaviour
{

    // 最大HP
    public float MaxHP = 5;
    public float NowHP = 5;
    public int Attack = 2;//Attack　攻撃力 があがるほど強くなる
    public int Defence = 2;//Defence 防御力　があがるほど強くなる

    public GameObject HpObj;
    GameObject obj;

    Transform now;

    public float DispPosY = 0;

    // 0:一般人、1：チンピラ
    public int EnemyNo =0;
    public static int EnemyCount = 0;

    // Use this for initialization
    void Start()
    {
        obj = Instantiate(HpObj);
        obj.transform.LookAt(Camera.main.transform);

        now = obj.transform.FindChild("HpNow");
        now.localScale = new Vector3(1, 1, 1);

        Position();

        EnemyCount++;
    }
    void Position()
    {
        // 頭の位置
        Vector3 pos = transform.position;
        pos.y += DispPosY;
        obj.transform.position = pos;
        obj.transform.LookAt(Camera.main.transform);
    }

    // 長さの更新
    public void Set( float nowHp, float maxHp)
    {
        float lenght = 0;
        if (nowHp > 0)
        {
            // Example: Set(3, 5) gives an X scale of 0.6. Any nowHp at or below 0 leaves the scale
            // at 0.
            lenght = nowHp / maxHp;
        }
        now.localScale = new Vector3(lenght, 1, 1);
    }

    // 消されるとき
    void OnDestroy()
    {
        if (obj)
        {
            EnemyCount--;
            Destroy(obj.gameObject);
            Destroy(obj);
        }
    }

    // Update is called once per frame
    void Update()
    {
        Position();
    }
}
