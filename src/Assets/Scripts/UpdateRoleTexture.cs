/*
 * Dresses the player and enemy models by setting textures and tattoo opacity on shared materials,
 * using the texture dictionaries in GameDataReader. Equipment ids come from GetEquipItemsId in
 * slot order: hair, tattoo, glove, shorts, shoes. Each id indexes its dictionary directly, so an
 * id with no texture throws. Start dresses the player once; UpdateEnemyMaterial must be called
 * after EnemyState.role is set; and UpdatePlayerMaterialByItem changes a single slot when one item
 * is equipped.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpdateRoleTexture : MonoBehaviour
{
    public static UpdateRoleTexture _instance;
    public Material playerbodymaterial;
    public Material playerglovematerial;
    public Material playershortmaterial;
    public Material playershoematerial;
    public Material playertattoomaterial;
    public Material playerhair1material;
    public Material playerhair2material;
    /// <summary>
    /// Needs at least two hair objects: index 0 serves ids 1001–1004 and index 1 serves every other
    /// hair id, with only one active at a time.
    /// </summary>
    public GameObject[] playerhairgos;

    public Material enemybodymaterial;
    public Material enemyglovematerial;
    public Material enemyshortmaterial;
    public Material enemyshoematerial;
    public Material enemytattoomaterial;
    public Material enemyhair1material;
    public Material enemyhair2material;
    public GameObject[] enemyhairgos;
    private void Awake()
    {
        _instance = this;
    }
    // Use this for initialization
    void Start ()
    {
        UpdatePlayerMaterial();
        
    }
    /// <summary>
    /// 刷新玩家的材质信息
    /// </summary>
    public void UpdatePlayerMaterial()
    {

        // playerinfo is null until GameDataReader.roledict exists, so this must run after role
        // data has loaded.
        int[] items = PlayerInfo.playerinfo.GetEquipItemsId();

        //头发部分
        if (items[0]>=1001 && items[0]<=1004)
        {
            playerhairgos[0].gameObject.SetActive(true);
            playerhairgos[1].gameObject.SetActive(false);
            playerhair1material.mainTexture = GameDataReader.hair_tex_dict[items[0]];
        }
        else
        {
            playerhairgos[1].gameObject.SetActive(true);
            playerhairgos[0].gameObject.SetActive(false);
            playerhair2material.mainTexture = GameDataReader.hair_tex_dict[items[0]];
        }

        //纹身部分
        if (items[1]== 2001)
        {
            playertattoomaterial.color = new Color(0.15f, 0.15f, 0.15f, 0);//纹身不透明度，设置为0
        }
        else
        {

            playertattoomaterial.color = new Color(0.15f, 0.15f, 0.15f, 1);//纹身不透明度，设置为1
            playertattoomaterial.mainTexture = GameDataReader.tattoo_tex_dict[items[1]];
        }
        //手套部分
        playerglovematerial.mainTexture = GameDataReader.glove_tex_dict[items[2]];

        //短裤部分
        playershortmaterial.mainTexture = GameDataReader.shorts_tex_dict[items[3]];

        //鞋部分
        playershoematerial.mainTexture = GameDataReader.shoe_tex_dict[items[4]];
    }

    /// <summary>
    /// 刷新对手的材质信息
    /// </summary>
    public void UpdateEnemyMaterial()
    {
        int[] items = EnemyState.role.GetEquipItemsId();

        //头发部分
        if (items[0] >= 1001 && items[0] <= 1004)
        {
            enemyhairgos[0].gameObject.SetActive(true);
            enemyhairgos[1].gameObject.SetActive(false);
            enemyhair1material.mainTexture = GameDataReader.hair_tex_dict[items[0]];
        }
        else
        {
            enemyhairgos[1].gameObject.SetActive(true);
            enemyhairgos[0].gameObject.SetActive(false);
            enemyhair2material.mainTexture = GameDataReader.hair_tex_dict[items[0]];
        }

        //身体
        enemybodymaterial.mainTexture = GameDataReader.body_tex_dict[EnemyState.role.country];
        //纹身部分
        if (items[1] == 2001)
        {
            enemytattoomaterial.color = new Color(0.15f, 0.15f, 0.15f, 0);//纹身不透明度，设置为0
        }
        else
        {

            enemytattoomaterial.color = new Color(0.15f, 0.15f, 0.15f, 1);//纹身不透明度，设置为1
            enemytattoomaterial.mainTexture = GameDataReader.tattoo_tex_dict[items[1]];
        }
        //手套部分
        enemyglovematerial.mainTexture = GameDataReader.glove_tex_dict[items[2]];

        //短裤部分
        enemyshortmaterial.mainTexture = GameDataReader.shorts_tex_dict[items[3]];

        //鞋部分
        enemyshoematerial.mainTexture = GameDataReader.shoe_tex_dict[items[4]];
    }

    public void UpdatePlayerMaterialByItem(ItemClass item)
    {
        // Only the slot matching item.type changes; any other type is ignored.
        switch (item.type)
        {
            case ItemType.Tattoo:
                if (item.id == 2001)
                {
                    playertattoomaterial.color = new Color(0.15f, 0.15f, 0.15f, 0);//纹身不透明度，设置为0
                }
                else
                {

                    playertattoomaterial.color = new Color(0.15f, 0.15f, 0.15f, 1);//纹身不透明度，设置为1
                    playertattoomaterial.mainTexture = GameDataReader.tattoo_tex_dict[item.id];
                }
                break;
            case ItemType.Glove:
                playerglovematerial.mainTexture = GameDataReader.glove_tex_dict[item.id];
                break;
            case ItemType.Shoe:
                playershoematerial.mainTexture = GameDataReader.shoe_tex_dict[item.id];
                break;
            case ItemType.Shorts:
                
                playershortmaterial.mainTexture = GameDataReader.shorts_tex_dict[item.id];
                break;
            case ItemType.Hair:
                if (item.id >= 1001 && item.id <= 1004)
                {
                    playerhairgos[0].gameObject.SetActive(true);
                    playerhairgos[1].gameObject.SetActive(false);
                    playerhair1material.mainTexture = GameDataReader.hair_tex_dict[item.id];
                }
                else
                {
                    playerhairgos[1].gameObject.SetActive(true);
                    playerhairgos[0].gameObject.SetActive(false);
                    playerhair2material.mainTexture = GameDataReader.hair_tex_dict[item.id];
                }
                break;
            default:
                break;
        }
    }
}
