/*
 * Loads the game's static and saved data into shared static dictionaries, shows the loading bar
 * and starts the first scene. Awake builds the sprite and texture lookups every time it runs, and
 * parses skills, items, roles, career and achievements only once per process. Skills must load
 * before items, and both before roles, because role loading looks up entries in skilldict and
 * itemdict. GetXmlNodelist chooses the source: the bundled text assets while newgame is 0,
 * otherwise the XML files under persistentDataPath written by the Save and Copy methods. StartLoad
 * turns on the loading bar, and Update then fakes progress for one second before loading a scene
 * asynchronously.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Xml;
using DG.Tweening;
using System.Text.RegularExpressions;

public class GameDataReader : MonoBehaviour {

    /// <summary>
    /// Read from PlayerPrefs "newgame" in Awake; 0 makes GetXmlNodelist parse the bundled text
    /// assets, and any other value makes it read the saved files under persistentDataPath.
    /// </summary>
    public static int newgame;

    /// <summary>
    /// Static, so it survives scene reloads: the XML parsing in Awake runs only on the first Awake
    /// of the process.
    /// </summary>
    public static bool firstload = true;

	/// <summary>
	/// Set in every Awake; GetXmlNodelist reads the text assets through it, so static loaders
	/// called before any Awake would hit a null reference.
	/// </summary>
	public static GameDataReader _instance;

    /// <summary>
    /// Instantiated once per process, on the first Awake only, guarded by firstcreate.
    /// </summary>
    public List<GameObject> dontdestory_prefablist;

    /// <summary>
    /// Static flag that stops later instances of this component from instantiating the prefab list
    /// again.
    /// </summary>
    public static bool firstcreate;

    //包含所有运行时的需要的静态和通用数据
    public TextAsset RoleInfoXmlText;
    /// <summary>
    /// Bundled XML sources for roles, items, skills and career; GetXmlNodelist picks one of them by
    /// name while newgame is 0.
    /// </summary>
    public TextAsset ItemInfoXmlText;
    public TextAsset SkillInfoXmlText;
    public TextAsset CaeerXmlText;

    /// <summary>
    /// Loading-screen widgets: Update writes the same value to the slider and the fill image, and
    /// StartLoad fades the images in.
    /// </summary>
    public Slider progressslider;
    public Image progressimage;
    public Image progressbackimage;
    public Image loadingimage;
    public Image glitterimage;

	//Textures
	public Texture[] hairtexture;
	/// <summary>
	/// Each texture array is turned into a lookup keyed by item id in ReadTexture; bodytexture is
	/// mapped per country instead and needs at least three entries.
	/// </summary>
	public Texture[] bodytexture;
	public Texture[] glovetexture;
	public Texture[] shoetexture;
	public Texture[] shortstexture;
	public Texture[] tattootexture;

    /// <summary>
    /// Icon lists for countries, items and skills; their order decides which id or country each
    /// sprite ends up under.
    /// </summary>
    public List<Sprite> country_sprite_list;
    public List<Sprite> hair_icon_list;
    public List<Sprite> body_icon_list;
    public List<Sprite> glove_icon_list;
    public List<Sprite> shoe_icon_list;
    public List<Sprite> short_icon_list;
    public List<Sprite> tattoo_icon_list;
    public List<Sprite> skillIconList;

    /// <summary>
    /// Lookups rebuilt by ReadSprite and ReadTexture on every Awake. Item ids use thousand blocks:
    /// hair 1000s, tattoo 2000s, glove 3000s, shorts 4000s, shoe 5000s.
    /// </summary>
    public static Dictionary<CountryEnum, Sprite> country_spirte_dict;
    public static Dictionary<CountryEnum, Texture> body_tex_dict;
    public static Dictionary<int, Texture> glove_tex_dict;
    public static Dictionary<int, Texture> shoe_tex_dict;
    public static Dictionary<int, Texture> shorts_tex_dict;
    public static Dictionary<int, Texture> tattoo_tex_dict;
    public static Dictionary<int, Texture> hair_tex_dict;
    public static Dictionary<int, Sprite> item_icon_dict;

    //需要的数据
    public static Dictionary<int, RoleInfoClass> roledict;
    /// <summary>
    /// Parsed game data filled once by the Load methods; roles hold entries from skilldict and
    /// itemdict, so those two must be filled first.
    /// </summary>
    public static Dictionary<int, SkillClass> skilldict;
    public static Dictionary<int, ItemClass> itemdict;


    /// <summary>
    /// Set by StartLoad; while true, Update runs the timed fake progress, and it is cleared once
    /// the scene load has been started.
    /// </summary>
    public bool canload;
    /// <summary>
    /// The running scene load; once it exists, Update maps its progress onto the bar.
    /// </summary>
    public AsyncOperation ao;

    public Image LogoImage;
    public Transform Progress;

    /// <summary>
    /// Builds the asset lookups on every Awake, resets PlayerPrefs when the stored version differs,
    /// and parses the XML data once per process.
    /// </summary>
    void Awake()
	{
        // The prefab list is instantiated only by the first instance ever created, so returning to
        // this scene does not duplicate them.
        if (!firstcreate)
        {
            firstcreate = true;
            for (int i = 0; i < dontdestory_prefablist.Count; i++)
            {
                Instantiate(dontdestory_prefablist[i]);
            }
        }
        // Sprites and textures are re-read on every Awake because their source lists are
        // serialized on this instance.
        Application.targetFrameRate = 60;			
        _instance = this;
        ReadSprite();//静态图片
        ReadTexture();//其它贴图
        // GetInt returns 0 for a missing key, so a fresh install also takes this branch: all
        // prefs, including newgame, are wiped and the current versionid is stored.
        if (PlayerPrefs.GetInt("versionid") != versionid)
        {
            PlayerPrefs.DeleteAll();
            PlayerPrefs.SetInt("versionid", versionid);
        }
        // newgame is read after the possible wipe, so a version change sends the loaders back to
        // the bundled text assets.
        if (firstload)
        {
            newgame = PlayerPrefs.GetInt("newgame");
            // Order matters: LoadRoleInfoXml looks up skilldict and itemdict, and
            // ReLoadAchievement needs roledict[1001], so each must follow the loads it depends on.
            LoadSkillInfoXml();
            LoadItemInfoXml();
            LoadRoleInfoXml();
			LoadCarrerInfoXml();
            ReLoadAchievement();
            firstload = false;
        }
	}
    /// <summary>
    /// Copies the ename of each achievement from the bundled role text onto the matching
    /// achievement of role 1001. Saved data read from persistentDataPath therefore still shows the
    /// English names from the shipped XML.
    /// </summary>
    public void ReLoadAchievement()
    {
        XmlDocument xml = new XmlDocument();
        XmlNodeList rolenodelist = xml.GetXmlNodeList(RoleInfoXmlText.text, "Roles", SellerioKit.XmlPathType.Content);
        // Only the first role node of the bundled text is used as the source of the Achievements
        // list.
        XmlNodeList achievementnodelist = rolenodelist[0].SelectSingleNode("Achievements").ChildNodes;
        for (int j = 0; j < achievementnodelist.Count; j++)
        {
            foreach (AchievementClass a in roledict[1001].achievementlist)
            {
                XmlElement xmlElement = achievementnodelist[j] as XmlElement;
                // Matching is by id: for each XML achievement, every achievement of role 1001 with
                // that id gets the ename; ids with no match are left unchanged.
                if (a.id == xmlElement.GetAttribute<int>("id"))
                {
                    a.ename = xmlElement.GetAttribute("ename");
                }
            }
        }
    }
    /// <summary>
    /// Writes the bundled skill, item and career XML unchanged to persistentDataPath, where
    /// GetXmlNodelist and LoadCarrerInfoXml read them. Role data is not copied here; SaveRoleInfo
    /// writes that file.
    /// </summary>
    public static void CopyXmlToLocal()
    {
        SaveSkillInfoXml();
        SaveItemInfoXml();
        XmlDocument xml = new XmlDocument();
        string Content = Resources.Load("Xml/CareerXml").ToString();
        xml.LoadXml(Content);
        xml.Save(Application.persistentDataPath + "/CareerXml.xml");
    }
    /// <summary>
    /// Starts the loading sequence: Update begins its timed progress on the next frame while the
    /// four images fade to opaque white over 0.2 seconds.
    /// </summary>
    public void StartLoad()
    {
        canload = true;
        progressbackimage.DOColor(new Color(1, 1, 1, 1), 0.2f);
        progressimage.DOColor(new Color(1, 1, 1, 1), 0.2f);
        loadingimage.DOColor(new Color(1, 1, 1, 1), 0.2f);
        // The glitter tween with id "LoadSceneGlitter" starts only after the glitter image has
        // finished fading in.
        glitterimage.DOColor(new Color(1, 1, 1, 1), 0.2f).OnComplete(() =>
        {
            DOTween.Play("LoadSceneGlitter");
        });
    }
    /// <summary>
    /// Index i maps to CountryEnum value i + 1, so list entry 0 belongs to the enum member whose
    /// value is 1, and the list order must follow the enum order.
    /// </summary>
    public void ReadSprite()
    {
        country_spirte_dict = new Dictionary<CountryEnum, Sprite>();
        for (int i = 0; i < country_sprite_list.Count; i++)
        {
            Sprite sp = country_sprite_list[i];
            // Add throws on a duplicate key; that cannot happen here because the dictionary is
            // recreated at the start of each call.
            country_spirte_dict.Add((CountryEnum)(i + 1), sp);
        }
    }
    /// <summary>
    /// Compared with the PlayerPrefs "versionid" in Awake; changing it wipes all stored prefs on
    /// the next start.
    /// </summary>
    private int versionid =20152311;
	/// <summary>
	/// Builds the texture and icon lookups keyed by item id from the serialized arrays. Every
	/// dictionary is recreated first, so repeated calls do not throw on duplicate keys.
	/// </summary>
	public void ReadTexture()
    {
        body_tex_dict = new Dictionary<CountryEnum, Texture>();
        glove_tex_dict = new Dictionary<int, Texture>();
        shoe_tex_dict = new Dictionary<int, Texture>();
        shorts_tex_dict = new Dictionary<int, Texture>();
        tattoo_tex_dict = new Dictionary<int, Texture>();
        hair_tex_dict = new Dictionary<int, Texture>();
        // Tattoo textures skip index 0 and start at id 2002: i = 0 stores tattootexture[1] under
        // 2002, and the loop stops one short so the last index is Length - 1.
        for (int i = 0; i < tattootexture.Length - 1; i++)
        {

            tattoo_tex_dict.Add(2000 + (i + 2), tattootexture[i + 1]);
        }
		// The other texture arrays start at index 0 with id block + 1, for example shoetexture[0]
		// under 5001 and hairtexture[2] under 1003.
		for (int i = 0; i < shoetexture.Length; i++) 
        {
            shoe_tex_dict.Add(5000 + (i + 1), shoetexture[i]);
		}
        for (int i = 0; i < shortstexture.Length; i++)
        {
            shorts_tex_dict.Add(4000 + (i + 1), shortstexture[i]);
        }
        for (int i = 0; i < glovetexture.Length; i++)	
        {
            glove_tex_dict.Add(3000 + (i + 1), glovetexture[i]);
        }
        for (int i = 0; i < hairtexture.Length ; i++)
        {
            hair_tex_dict.Add(1000 + (i + 1), hairtexture[i]);	
        }
        // Icons cover all five item types in one dictionary; unlike the tattoo textures, tattoo
        // icons start at index 0 under id 2001.
        item_icon_dict = new Dictionary<int, Sprite>();
        for (int i = 0; i < hair_icon_list.Count; i++)
        {
            item_icon_dict.Add(1000 + (i + 1), hair_icon_list[i]);
        }
        for (int i = 0; i < tattoo_icon_list.Count; i++)
        {
            item_icon_dict.Add(2000 + (i + 1), tattoo_icon_list[i]);
        }
        for (int i = 0; i < glove_icon_list.Count; i++)
        {
            item_icon_dict.Add(3000 + (i + 1), glove_icon_list[i]);
        }
        for (int i = 0; i < short_icon_list.Count; i++)
        {
            item_icon_dict.Add(4000 + (i + 1), short_icon_list[i]);
        }
        for (int i = 0; i < shoe_icon_list.Count; i++)
        {
            item_icon_dict.Add(5000 + (i + 1), shoe_icon_list[i]);
        }
        // Body textures are chosen by country rather than id: BRAZIL uses index 1, CHINA and JAPAN
        // use index 2, and the other listed countries use index 0.
        body_tex_dict.Add(CountryEnum.ARGENTINA, bodytexture[0]);
        body_tex_dict.Add(CountryEnum.BRAZIL, bodytexture[1]);
        body_tex_dict.Add(CountryEnum.CHINA, bodytexture[2]);
        body_tex_dict.Add(CountryEnum.FRANCE, bodytexture[0]);
        body_tex_dict.Add(CountryEnum.GERMANY, bodytexture[0]);
        body_tex_dict.Add(CountryEnum.ITALY, bodytexture[0]);
        body_tex_dict.Add(CountryEnum.JAPAN, bodytexture[2]);
        body_tex_dict.Add(CountryEnum.POLAND, bodytexture[0]);
        body_tex_dict.Add(CountryEnum.RUSSIA, bodytexture[0]);
        body_tex_dict.Add(CountryEnum.SPAIN, bodytexture[0]);
        body_tex_dict.Add(CountryEnum.UNITEDKINGDOM, bodytexture[0]);
        body_tex_dict.Add(CountryEnum.UNITEDSTATES, bodytexture[0]);
	}

    /// <summary>
    /// Seconds of fake progress still to run after StartLoad; it starts at 1 and is not reset.
    /// </summary>
    public float timer = 1;
    // Update is called once per frame
    void Update()                        
    {
        // While canload is set, the bar is driven by the timer; afterwards it follows the async
        // scene load in ao.
        if (canload)
        {
            if (timer >= 0)
            {
                timer -= Time.deltaTime;				
				// As timer falls from 1 to 0 the bar moves from 0 to 0.5; for example timer 0.4
				// gives (1 - 0.4) / 2 = 0.3.
				progressslider.value = (1 - timer) / 2;
                progressimage.fillAmount = progressslider.value;
            }
            else
            {
                // A stored "showturials" of 0, which is also the value when the key is missing,
                // sends the player into the tutorial fight scene; any other value loads MainScene.
                bool showturials = PlayerPrefs.GetInt("showturials") != 0;
                if (!showturials)
                {
                    showturials = true;
                    GameModel.gamemodel = GameModelEnum.Tutorials;
                    ao = SceneManager.LoadSceneAsync("FightScene-001");
                }
                else
                {
                    ao = SceneManager.LoadSceneAsync("MainScene");
                }
                // Clearing canload moves Update to the else branch on the next frame, so the scene
                // load is started only once.
                canload = false;
            }
        }
        else
        {
            if (ao != null)
            {
                // Maps the load progress onto the top half of the bar plus 6 points, truncated to
                // an int: progress 0 gives 56, progress 0.5 gives 81 and progress 1 gives 106.
                // Values above the slider's maximum are clamped by the slider, and fillAmount is
                // copied from the clamped slider value.
                int persent = (int)((ao.progress / 2 + 0.5f) * 100 + 6);//如果程序进度卡.问题在这
                progressslider.value = persent / 100.0f;
                progressimage.fillAmount = progressslider.value;
            }
        }
    }


    /// <summary>
    /// Parses every child of the Items root into an ItemClass keyed by id. A missing id or price
    /// attribute makes int.Parse throw, and a repeated id makes Add throw.
    /// </summary>
    public void LoadItemInfoXml()
    {
        itemdict = new Dictionary<int, ItemClass>();
        XmlDocument xml = new XmlDocument();
        // The source is the bundled text or the saved file, depending on newgame.
        XmlNodeList nodelist = GetXmlNodelist("ItemInfoXml", "Items", xml);
        for (int i = 0; i < nodelist.Count; i++)
        {
            XmlElement xe = nodelist[i] as XmlElement;
            ItemClass itemclass = new ItemClass();
            itemclass.id = int.Parse(xe.GetAttribute("id"));
            itemclass.name = xe.GetAttribute("name");
            itemclass.price = int.Parse(xe.GetAttribute("price"));
            // A type string not listed here leaves the item's type at its default value.
            switch (xe.GetAttribute("type"))
            {
                case "Hair":
                    itemclass.type = ItemType.Hair;
                    break;
                case "Tattoo":
                    itemclass.type = ItemType.Tattoo;
                    break;
                case "Glove":
                    itemclass.type = ItemType.Glove;
                    break;
                case "Shorts":
                    itemclass.type = ItemType.Shorts;
                    break;
                case "Shoe":
                    itemclass.type = ItemType.Shoe;
                    break;
            }
            itemdict.Add(itemclass.id, itemclass);
        }
    }
    /// <summary>
    /// Builds roledict from the role XML: it parses the stats, links skills and items through
    /// skilldict and itemdict, and reads achievements for role 1001 only. Both lookups must be
    /// filled first, or the indexers throw KeyNotFoundException for any listed id.
    /// </summary>
    public static void LoadRoleInfoXml()
    {
        roledict = new Dictionary<int, RoleInfoClass>();
        XmlDocument xml = new XmlDocument();
        XmlNodeList nodelist = GetXmlNodelist("RoleInfoXml", "Roles", xml);
        for (int i = 0; i < nodelist.Count; i++)
        {
            var xmlElement = nodelist[i] as XmlElement;
            RoleInfoClass roleinoclass = new RoleInfoClass();
            roleinoclass.id = int.Parse(xmlElement.GetAttribute("id"));
            roleinoclass.level = int.Parse(xmlElement.GetAttribute("level"));
            roleinoclass.careerscore = int.Parse(xmlElement.GetAttribute("careerscore"));
            roleinoclass.liansheng = int.Parse(xmlElement.GetAttribute("liansheng"));
            roleinoclass.name = xmlElement.GetAttribute("name");
            // Country names match the enum member names, which is also what SaveRoleInfo writes
            // back through ToString; an unknown string leaves the default value.
            switch (xmlElement.GetAttribute("country"))
            {
                case "null":
                    roleinoclass.country = CountryEnum.Null;
                    break;
                case "ARGENTINA":
                    roleinoclass.country = CountryEnum.ARGENTINA;
                    break;
                case "BRAZIL":
                    roleinoclass.country = CountryEnum.BRAZIL;
                    break;
                case "CHINA":
                    roleinoclass.country = CountryEnum.CHINA;
                    break;
                case "FRANCE":
                    roleinoclass.country = CountryEnum.FRANCE;
                    break;
                case "GERMANY":
                    roleinoclass.country = CountryEnum.GERMANY;
                    break;
                case "ITALY":
                    roleinoclass.country = CountryEnum.ITALY;
                    break;
                case "JAPAN":
                    roleinoclass.country = CountryEnum.JAPAN;
                    break;
                case "POLAND":
                    roleinoclass.country = CountryEnum.POLAND;
                    break;
                case "RUSSIA":
                    roleinoclass.country = CountryEnum.RUSSIA;
                    break;
                case "SPAIN":
                    roleinoclass.country = CountryEnum.SPAIN;
                    break;
                case "UNITEDKINGDOM":
                    roleinoclass.country = CountryEnum.UNITEDKINGDOM;
                    break;
                case "UNITEDSTATES":
                    roleinoclass.country = CountryEnum.UNITEDSTATES;
                    break;
            }
            roleinoclass.power = int.Parse(xmlElement.GetAttribute("power"));
            roleinoclass.lastfightdate = xmlElement.GetAttribute("lastfightdate");
            roleinoclass.lastfightid = int.Parse(xmlElement.GetAttribute("lastfightid"));
            roleinoclass.basestrength = int.Parse(xmlElement.GetAttribute("basestrength"));
            roleinoclass.basestamina = int.Parse(xmlElement.GetAttribute("basestamina"));
            roleinoclass.basehealth = int.Parse(xmlElement.GetAttribute("basehealth"));
            roleinoclass.otherstrength = int.Parse(xmlElement.GetAttribute("otherstrength"));
            roleinoclass.otherstamina = int.Parse(xmlElement.GetAttribute("otherstamina"));
            roleinoclass.otherhealth = int.Parse(xmlElement.GetAttribute("otherhealth"));
            roleinoclass.stun = int.Parse(xmlElement.GetAttribute("stun"));
            roleinoclass.cash = int.Parse(xmlElement.GetAttribute("cash"));
            roleinoclass.gold = int.Parse(xmlElement.GetAttribute("gold"));
            roleinoclass.skill1id = int.Parse(xmlElement.GetAttribute("skill1id"));
            roleinoclass.skill2id = int.Parse(xmlElement.GetAttribute("skill2id"));
            roleinoclass.maxhealpackcount = int.Parse(xmlElement.GetAttribute("maxhealpackcount"));
            roleinoclass.maxbatterycount = int.Parse(xmlElement.GetAttribute("maxbatterycount"));
            roleinoclass.maxironfistcount = int.Parse(xmlElement.GetAttribute("maxironfistcount"));
            roleinoclass.maxcatpawcount = int.Parse(xmlElement.GetAttribute("maxcatpawcount"));
            roleinoclass.healpackcount = int.Parse(xmlElement.GetAttribute("healpackcount"));
            roleinoclass.batterycount = int.Parse(xmlElement.GetAttribute("batterycount"));
            roleinoclass.ironfistcount = int.Parse(xmlElement.GetAttribute("ironfistcount"));
            roleinoclass.catpawcount = int.Parse(xmlElement.GetAttribute("catpawcount"));
            roleinoclass.wincount = int.Parse(xmlElement.GetAttribute("wincount"));
            roleinoclass.hitcount = int.Parse(xmlElement.GetAttribute("hitcount"));
            roleinoclass.hittargetcount = int.Parse(xmlElement.GetAttribute("hittargetcount"));
            roleinoclass.knockdowncount = int.Parse(xmlElement.GetAttribute("knockdowncount"));
            roleinoclass.knockdownwincount = int.Parse(xmlElement.GetAttribute("knockdownwincount"));
            roleinoclass.lostcount = int.Parse(xmlElement.GetAttribute("lostcount"));
            roleinoclass.beknockdownlosecount = int.Parse(xmlElement.GetAttribute("beknockdownlosecount"));
            roleinoclass.cashearned = int.Parse(xmlElement.GetAttribute("cashearned"));
            roleinoclass.counterattackcounts = int.Parse(xmlElement.GetAttribute("counterattackcounts"));
            roleinoclass.drawncount = int.Parse(xmlElement.GetAttribute("drawncount"));

            // Each listed skill id is looked up in skilldict and marked as got before it is added
            // to the role's skill list.
            XmlNodeList skillnodelist = xmlElement.SelectSingleNode("Skills").ChildNodes;
            for (int j = 0; j < skillnodelist.Count; j++)
            {
                XmlElement xeskill = skillnodelist[j] as XmlElement;
                int id = int.Parse(xeskill.GetAttribute("id"));
                SkillClass skillclass = skilldict[id];
                skillclass.got = true;
                roleinoclass.skilllist.Add(skillclass);
            }
            // Items are wrapped in RoleItemClass with buyed and equiped flags; only the exact
            // string "true" counts as true.
            XmlNodeList itemnodelist = xmlElement.SelectSingleNode("Items").ChildNodes;
            for (int j = 0; j < itemnodelist.Count; j++)
            {
                XmlElement xeitem = itemnodelist[j] as XmlElement;
                int id = int.Parse(xeitem.GetAttribute("id"));
                RoleItemClass roleitemclass = new RoleItemClass();
                roleitemclass.item = itemdict[id];
                roleitemclass.buyed = xeitem.GetAttribute("buyed").Equals("true");
                roleitemclass.equiped = xeitem.GetAttribute("equiped").Equals("true");
                // Items are sorted into a per-type list on the role; an item whose type matches
                // none of these cases is not added to any list.
                switch (roleitemclass.item.type)
                {
                    case ItemType.Glove:
                        roleinoclass.glovelist.Add(roleitemclass);
                        break;
                    case ItemType.Hair:
                        roleinoclass.hairlist.Add(roleitemclass);
                        break;
                    case ItemType.Shoe:
                        roleinoclass.shoelist.Add(roleitemclass);
                        break;
                    case ItemType.Shorts:
                        roleinoclass.shortslist.Add(roleitemclass);
                        break;
                    case ItemType.Tattoo:
                        roleinoclass.tattoolist.Add(roleitemclass);
                        break;
                }
            }
            // Only role 1001 reads achievements; other roles keep an empty achievement list.
            if (roleinoclass.id == 1001)
            {
                XmlNodeList achievementnodelist = xmlElement.SelectSingleNode("Achievements").ChildNodes;
                for (int j = 0; j < achievementnodelist.Count; j++)
                {
                    XmlElement xe = achievementnodelist[j] as XmlElement;
                    AchievementClass a = new AchievementClass();
                    a.id = int.Parse(xe.GetAttribute("id"));
                    a.name = xe.GetAttribute("name");
                    a.content = xe.GetAttribute("content");
                    a.ename = xe.GetAttribute("ename");
                    a.econtent = xe.GetAttribute("econtent");
                    a.count = int.Parse(xe.GetAttribute("count"));
                    a.completecount = int.Parse(xe.GetAttribute("completecount"));
                    a.completed = xe.GetAttribute("completed").Equals("true");
                    a.gotreward = xe.GetAttribute("gotreward").Equals("true");
                    a.rewardgold = int.Parse(xe.GetAttribute("rewardgold"));
                    // Reward item ids are stored as "0" for none or as a comma-separated list, for
                    // example "3002,4001" becomes [3002, 4001]; an empty attribute would make
                    // int.Parse throw.
                    string itemid = xe.GetAttribute("rewarditemid");
                    if (!itemid.Equals("0"))
                    {
                        string[] splitter = itemid.Split(',');
                        foreach (string str in splitter)
                        {
                            a.rewarditemid_list.Add(int.Parse(str));
                        }
                    }
                    roleinoclass.achievementlist.Add(a);
                }
            }
            roledict.Add(roleinoclass.id, roleinoclass);
        }
    }
    /// <summary>
    /// Writes every role in roledict to persistentDataPath/RoleInfoXml.xml. It starts from the
    /// bundled Resources XML rather than the saved file, so attributes not set here always come
    /// from the bundled version.
    /// </summary>
    public static void SaveRoleInfo()
    {
        RoleInfoClass newrole = PlayerInfo.playerinfo;
        XmlDocument xml = new XmlDocument();
        // GetXmlNodelistFromResources always reads the bundled Resources copy, whatever the value
        // of newgame.
        XmlNodeList nodelist = GetXmlNodelistFromResources("RoleInfoXml", "Roles", xml);
        for (int i = 0; i < nodelist.Count; i++)
        {
            var xmlElement = nodelist[i] as XmlElement;
            // Looks roles up as roledict[1001 + j] for j below roledict.Count, so the role ids
            // must run without gaps from 1001; with three roles that means 1001, 1002 and 1003,
            // and any gap throws KeyNotFoundException.
            for (int j = 0; j < roledict.Count; j++)
            {
                RoleInfoClass roleclass = roledict[j + 1001];
                if (int.Parse(xmlElement.GetAttribute("id")) == roleclass.id )
                {
                    xmlElement.SetAttribute("name", roleclass.name);
                    xmlElement.SetAttribute("country", roleclass.country.ToString());
                    xmlElement.SetAttribute("level", roleclass.level.ToString());
                    xmlElement.SetAttribute("lastfightdate", roleclass.lastfightdate.ToString());
                    xmlElement.SetAttribute("lastfightid", roleclass.lastfightid.ToString());
                    xmlElement.SetAttribute("careerscore", roleclass.careerscore.ToString());
                    xmlElement.SetAttribute("liansheng", roleclass.liansheng.ToString());
                    xmlElement.SetAttribute("power", roleclass.power.ToString());
                    xmlElement.SetAttribute("basestrength", roleclass.basestrength.ToString());
                    xmlElement.SetAttribute("basestamina", roleclass.basestamina.ToString());
                    xmlElement.SetAttribute("basehealth", roleclass.basehealth.ToString());
                    xmlElement.SetAttribute("otherstrength", roleclass.otherstrength.ToString());
                    xmlElement.SetAttribute("otherstamina", roleclass.otherstamina.ToString());
                    xmlElement.SetAttribute("otherhealth", roleclass.otherhealth.ToString());
                    xmlElement.SetAttribute("stun", roleclass.stun.ToString());
                    xmlElement.SetAttribute("cash", roleclass.cash.ToString());
                    xmlElement.SetAttribute("gold", roleclass.gold.ToString());
                    xmlElement.SetAttribute("skill1id", roleclass.skill1id.ToString());
                    xmlElement.SetAttribute("skill2id", roleclass.skill2id.ToString());
                    xmlElement.SetAttribute("maxhealpackcount", roleclass.maxhealpackcount.ToString());
                    xmlElement.SetAttribute("maxbatterycount", roleclass.maxbatterycount.ToString());
                    xmlElement.SetAttribute("maxironfistcount", roleclass.maxironfistcount.ToString());
                    xmlElement.SetAttribute("maxcatpawcount", roleclass.maxcatpawcount.ToString());
                    xmlElement.SetAttribute("healpackcount", roleclass.healpackcount.ToString());
                    xmlElement.SetAttribute("batterycount", roleclass.batterycount.ToString());
                    xmlElement.SetAttribute("ironfistcount", roleclass.ironfistcount.ToString());
                    xmlElement.SetAttribute("catpawcount", roleclass.catpawcount.ToString());
                    xmlElement.SetAttribute("wincount", roleclass.wincount.ToString());
                    xmlElement.SetAttribute("hitcount", roleclass.hitcount.ToString());
                    xmlElement.SetAttribute("hittargetcount", roleclass.hittargetcount.ToString());
                    xmlElement.SetAttribute("knockdowncount", roleclass.knockdowncount.ToString());
                    xmlElement.SetAttribute("knockdownwincount", roleclass.knockdownwincount.ToString());
                    xmlElement.SetAttribute("lostcount", roleclass.lostcount.ToString());
                    xmlElement.SetAttribute("beknockdownlosecount", roleclass.beknockdownlosecount.ToString());
                    xmlElement.SetAttribute("cashearned", roleclass.cashearned.ToString());
                    xmlElement.SetAttribute("counterattackcounts", roleclass.counterattackcounts.ToString());
                    xmlElement.SetAttribute("drawncount", roleclass.drawncount.ToString());

                    // Skills and Items are rebuilt from scratch: existing children are removed and
                    // one element per entry is appended, carrying only the id for skills.
                    XmlNode xmlnodeskill = xmlElement.SelectSingleNode("Skills");
                    xmlnodeskill.RemoveAll();
                    for (int k = 0; k < roleclass.skilllist.Count; k++)
                    {
                        XmlElement xeskill = xml.CreateElement("Skill");
                        xeskill.SetAttribute("id", roleclass.skilllist[k].id.ToString());
                        xmlnodeskill.AppendChild(xeskill);
                    }

                    XmlNode xmlnodeitem = xmlElement.SelectSingleNode("Items");
                    xmlnodeitem.RemoveAll();
                    // Items are written in the order hair, tattoo, glove, shorts, shoe;
                    // LoadRoleInfoXml sorts them back by type, so the order only affects the file.
                    List<RoleItemClass> roleitemlist = new List<RoleItemClass>();
                    roleitemlist.AddRange(roleclass.hairlist);
                    roleitemlist.AddRange(roleclass.tattoolist);
                    roleitemlist.AddRange(roleclass.glovelist);
                    roleitemlist.AddRange(roleclass.shortslist);
                    roleitemlist.AddRange(roleclass.shoelist);
                    for (int k = 0; k < roleitemlist.Count; k++)
                    {
                        XmlElement xeitem = xml.CreateElement("Item");
                        xeitem.SetAttribute("id", roleitemlist[k].item.id.ToString());
                        xeitem.SetAttribute("buyed", roleitemlist[k].buyed ? "true" : "false");
                        xeitem.SetAttribute("equiped", roleitemlist[k].equiped ? "true" : "false");
                        xmlnodeitem.AppendChild(xeitem);
                    }

                    // Achievements are rewritten for role 1001 only, matching the load side.
                    if (roleclass.id == 1001)
                    {
                        XmlNode achievementnode = xmlElement.SelectSingleNode("Achievements");
                        achievementnode.RemoveAll();
                        for (int k = 0; k < (roleclass.achievementlist.Count); k++)
                        {
                            AchievementClass a = roleclass.achievementlist[k];
                            XmlElement xe = xml.CreateElement("Achievement");
                            xe.SetAttribute("id", a.id.ToString());
                            xe.SetAttribute("name", a.name.ToString());
                            xe.SetAttribute("content", a.content.ToString());
                            xe.SetAttribute("ename", a.ename.ToString());
                            xe.SetAttribute("econtent", a.econtent.ToString());
                            xe.SetAttribute("count", a.count.ToString());
                            xe.SetAttribute("completecount", a.completecount.ToString());
                            xe.SetAttribute("completed", a.completed ? "true" : "false");
                            xe.SetAttribute("gotreward", a.gotreward ? "true" : "false");
                            xe.SetAttribute("rewardgold", a.rewardgold.ToString());
                            // Mirrors the load format: an empty reward list becomes "0", and
                            // [3002, 4001] becomes "3002,4001".
                            if (a.rewarditemid_list.Count != 0)
                            {
                                string itemids = string.Empty;
                                for (int l = 0; l < a.rewarditemid_list.Count; l++)
                                {
                                    if (l == 0)
                                    {
                                        itemids += a.rewarditemid_list[l].ToString();
                                    }
                                    else
                                    {
                                        itemids = itemids + "," + a.rewarditemid_list[l];
                                    }
                                }
                                xe.SetAttribute("rewarditemid", itemids);
                            }
                            else
                            {
                                xe.SetAttribute("rewarditemid", "0");
                            }
                            achievementnode.AppendChild(xe);
                        }
                    }
                }
            }
        }
        // This is the file GetXmlNodelist reads once newgame is nonzero.
        xml.Save(Application.persistentDataPath + "/RoleInfoXml.xml");
        // The main menu is refreshed only when MainScene is active, through
        // MainMenuUIController._instance.
        if (SceneManager.GetActiveScene().name == "MainScene")
        {
            MainMenuUIController._instance.mainmenu.UpdateInfo();
        }
    }
    
    /// <summary>
    /// Copies the bundled SkillInfoXml unchanged into persistentDataPath; a missing resource makes
    /// the ToString call throw.
    /// </summary>
    public static void SaveSkillInfoXml()
    {
        XmlDocument xml = new XmlDocument();
        string Content = Resources.Load("Xml/SkillInfoXml").ToString();
        xml.LoadXml(Content);
        xml.Save(Application.persistentDataPath + "/SkillInfoXml.xml");
    }
    /// <summary>
    /// Copies the bundled ItemInfoXml unchanged into persistentDataPath, like SaveSkillInfoXml.
    /// </summary>
    public static void SaveItemInfoXml()
    {
        XmlDocument xml = new XmlDocument();
        string Content = Resources.Load("Xml/ItemInfoXml").ToString();
        xml.LoadXml(Content);
        xml.Save(Application.persistentDataPath + "/ItemInfoXml.xml");
    }
    /// <summary>
    /// Builds skilldict from the skill XML. Names and descriptions are picked by language,
    /// type-specific fields are read by skill type, and got starts false until LoadRoleInfoXml
    /// marks the owned skills.
    /// </summary>
    public void LoadSkillInfoXml()
    {
        skilldict = new Dictionary<int, SkillClass>();
        XmlDocument xml = new XmlDocument();
        XmlNodeList nodelist = GetXmlNodelist("SkillInfoXml", "Skills", xml);
        for (int i = 0; i < nodelist.Count; i++)
        {
            XmlElement xe = nodelist[i] as XmlElement;
            SkillClass skillclass = new SkillClass();
            skillclass.id = int.Parse(xe.GetAttribute("id"));
            // Icons are matched by position, so skillIconList must follow the XML node order and
            // hold at least as many entries as there are skills.
            skillclass.Icon = skillIconList[i];
            if (SellerioKit.IFEnglish)
            {
                skillclass.name = xe.GetAttribute("ename");
                skillclass.des = xe.GetAttribute("edes");
            }
            else
            {
                skillclass.name = xe.GetAttribute("name");
                skillclass.des = xe.GetAttribute("des");
            }
            skillclass.cdtime = int.Parse(xe.GetAttribute("cd"));
            skillclass.got = false;
            skillclass.price = int.Parse(xe.GetAttribute("price"));
            // Only the attributes of the matching type are parsed; an unknown type string leaves
            // skilltype at its default and skips them.
            switch (xe.GetAttribute("type"))
            {
                case "Action":
                    skillclass.skilltype = SkillType.Action;
                    skillclass.animparameter = xe.GetAttribute("animparameter");
                    skillclass.hitcount = int.Parse(xe.GetAttribute("hitcount"));
                    skillclass.consumestamina = int.Parse(xe.GetAttribute("consumestamina"));
                    break;
                case "Buff":
                    skillclass.skilltype = SkillType.Buff;
                    skillclass.addstrength = int.Parse(xe.GetAttribute("addstrength"));
                    skillclass.addstamina = int.Parse(xe.GetAttribute("addstamina"));
                    // The invariant culture makes "1.5" parse the same on devices whose locale
                    // uses a comma as the decimal separator.
                    skillclass.duration = float.Parse(xe.GetAttribute("duration"), System.Globalization.CultureInfo.InvariantCulture);
                    break;
                case "Other":
                    skillclass.skilltype = SkillType.Other;
                    break;
            }
            skilldict.Add(skillclass.id, skillclass);
        }
    }
    /// <summary>
    /// Saves CareerClass.Instance to persistentDataPath/CareerXml.xml, but only after PlayerPrefs
    /// "begincarrer" has been set to 1.
    /// </summary>
    public static void SaveCarrerInfo()
    {
        if (PlayerPrefs.GetInt("begincarrer") == 1)
        {
            CareerClass career = CareerClass.Instance;
            XmlDocument xml = new XmlDocument();
            // Starts from the bundled career template; attributes are overwritten, while news and
            // match elements are appended after any children the template already has.
            string Content = Resources.Load("Xml/CareerXml").ToString();
            xml.LoadXml(Content);
            XmlElement xmlelement_career = xml.SelectSingleNode("Career") as XmlElement;
            xmlelement_career.SetAttribute("date", career.date);
            xmlelement_career.SetAttribute("level", career.level.ToString());
            xmlelement_career.SetAttribute("finishday", career.finishday.ToString());
            xmlelement_career.SetAttribute("days", career.days.ToString());
            xmlelement_career.SetAttribute("nextenemyid", career.nextenemyid.ToString());
            xmlelement_career.SetAttribute("progress", career.progress.ToString());
            xmlelement_career.SetAttribute("KO", career.KO.ToString());
            xmlelement_career.SetAttribute("HitTarget", career.HitTarget.ToString());
            xmlelement_career.SetAttribute("Damage", career.Damage.ToString());
            xmlelement_career.SetAttribute("WON", career.WON.ToString());
            xmlelement_career.SetAttribute("KnockDown", career.KnockDown.ToString());
            xmlelement_career.SetAttribute("knockeddown", career.knockeddown.ToString());
            xmlelement_career.SetAttribute("Counterattack", career.Counterattack.ToString());
            xmlelement_career.SetAttribute("Lost", career.Lost.ToString());
            xmlelement_career.SetAttribute("LostByKO", career.LostByKO.ToString());
            xmlelement_career.SetAttribute("drawn", career.drawn.ToString());
            XmlElement xmlelement_news = xmlelement_career.SelectSingleNode("News") as XmlElement;
            // Only the newest 20 news items are written: with 25 items, writing starts at index 5
            // and covers 5 to 24.
            int shouldstartatwhichnews = 0;
            if (career.newslist.Count > 20)
            {
                shouldstartatwhichnews = career.newslist.Count - 20;
            }
            for (int i = shouldstartatwhichnews; i < career.newslist.Count; i++)
            {
                XmlElement xmlelement = xml.CreateElement("New");
                xmlelement.SetAttribute("date", career.newslist[i].date);
                xmlelement.SetAttribute("content", career.newslist[i].content);
                xmlelement.SetAttribute("econtent", career.newslist[i].econtent);
                xmlelement_news.AppendChild(xmlelement);
            }
            // All matches are written, with no cap.
            XmlElement xmlelement_matchs = xmlelement_career.SelectSingleNode("Matchs") as XmlElement;
            foreach (MatchClass m in career.matchlist)
            {
                XmlElement xmlelement = xml.CreateElement("Match");
                xmlelement.SetAttribute("date", m.date);
                xmlelement.SetAttribute("enemyname", m.enemyname);
                xmlelement.SetAttribute("win", (m.win ? "true" : "false"));
                xmlelement.SetAttribute("level", m.level.ToString());
                xmlelement_matchs.AppendChild(xmlelement);
            }
            xml.Save(Application.persistentDataPath + "/CareerXml.xml");
        }
    }
    /// <summary>
    /// Rebuilds CareerClass.Instance from the saved career file when "begincarrer" is 1; the file
    /// must already exist, for example from CopyXmlToLocal or SaveCarrerInfo.
    /// </summary>
    public static void LoadCarrerInfoXml()
    {
        if (PlayerPrefs.GetInt("begincarrer") == 1)
        {
            CareerClass.Instance = new CareerClass();
			XmlDocument xml = new XmlDocument();
            string path = Application.persistentDataPath + "/CareerXml.xml";
            xml.Load(path);
            XmlElement xmlelement_career = xml.SelectSingleNode("Career") as XmlElement;
            CareerClass.Instance.date = xmlelement_career.GetAttribute("date");
            // GetYMD is called right after date is set, so it works from the loaded date.
            CareerClass.Instance.GetYMD();
            // level is stored as the enum member name by SaveCarrerInfo's ToString, and Enum.Parse
            // turns it back; an unknown name throws.
            CareerClass.Instance.level = (CareerLevel)System.Enum.Parse(typeof(CareerLevel), xmlelement_career.GetAttribute("level"));
            CareerClass.Instance.finishday = int.Parse(xmlelement_career.GetAttribute("finishday"));
            CareerClass.Instance.days = int.Parse(xmlelement_career.GetAttribute("days"));
            CareerClass.Instance.progress = int.Parse(xmlelement_career.GetAttribute("progress"));
            CareerClass.Instance.nextenemyid = int.Parse(xmlelement_career.GetAttribute("nextenemyid"));
            CareerClass.Instance.KO = int.Parse(xmlelement_career.GetAttribute("KO"));
            CareerClass.Instance.HitTarget = int.Parse(xmlelement_career.GetAttribute("HitTarget"));
            CareerClass.Instance.Damage = int.Parse(xmlelement_career.GetAttribute("Damage"));
            CareerClass.Instance.WON = int.Parse(xmlelement_career.GetAttribute("WON"));
            CareerClass.Instance.KnockDown = int.Parse(xmlelement_career.GetAttribute("KnockDown"));
            CareerClass.Instance.knockeddown = int.Parse(xmlelement_career.GetAttribute("knockeddown"));
            CareerClass.Instance.Counterattack = int.Parse(xmlelement_career.GetAttribute("Counterattack"));
            CareerClass.Instance.Lost = int.Parse(xmlelement_career.GetAttribute("Lost"));
            CareerClass.Instance.LostByKO = int.Parse(xmlelement_career.GetAttribute("LostByKO"));
            CareerClass.Instance.drawn = int.Parse(xmlelement_career.GetAttribute("drawn"));
            XmlNodeList newsnodelist = xmlelement_career.SelectSingleNode("News").ChildNodes;
            // The foreach casts each child to XmlElement, so the News and Matchs nodes must
            // contain only elements.
            foreach (XmlElement xe in newsnodelist)
            {
                NewsClass news = new NewsClass();
                news.date = xe.GetAttribute("date");
                news.content = xe.GetAttribute("content");
                news.econtent = xe.GetAttribute("econtent");
                CareerClass.Instance.newslist.Add(news);
            }
            XmlNodeList matchnodelist = xmlelement_career.SelectSingleNode("Matchs").ChildNodes;
            foreach (XmlElement xe in matchnodelist)
            {
                MatchClass match = new MatchClass();
                match.date = xe.GetAttribute("date");
                match.enemyname = xe.GetAttribute("enemyname");
                match.level = xe.GetAttribute("level");
                match.win = xe.GetAttribute("win").Equals("true");
                CareerClass.Instance.matchlist.Add(match);
            }
        }
    }

    /// <summary>
    /// Returns the children of the named root, taken from the bundled text assets when newgame is
    /// 0, or else from persistentDataPath/xmlname.xml.
    /// </summary>
    public static XmlNodeList GetXmlNodelist(string xmlname, string rootnodename, XmlDocument xml)
    {
        if (newgame == 0)
        {
            string Content = string.Empty;
            // An xmlname not listed here leaves Content empty, and LoadXml then throws.
            switch (xmlname)
            {
                case "SkillInfoXml":
                    Content = _instance.SkillInfoXmlText.text;
                    break;
                case "CareerXml":
                    Content = _instance.CaeerXmlText.text;
                    break;
                case "RoleInfoXml":
                    Content = _instance.RoleInfoXmlText.text;
                    break;
                case "ItemInfoXml":
                    Content = _instance.ItemInfoXmlText.text;
                    break;
            }
            xml.LoadXml(Content);
        }
        else
        {
            // Reads the saved copy written by CopyXmlToLocal or the Save methods; a missing file
            // makes Load throw.
            string path = Application.persistentDataPath + "/" + xmlname + ".xml";
            xml.Load(path);
        }
        // If the root element is not named rootnodename, SelectSingleNode returns null and reading
        // ChildNodes throws.
        return xml.SelectSingleNode(rootnodename).ChildNodes;
    }
    /// <summary>
    /// Always parses the bundled Resources/Xml copy regardless of newgame; SaveRoleInfo uses it as
    /// the template for writing.
    /// </summary>
    public static XmlNodeList GetXmlNodelistFromResources(string xmlname, string rootnodename, XmlDocument xml)
    {
        string Content = Resources.Load("Xml/" + xmlname).ToString();
        xml.LoadXml(Content);
        return xml.SelectSingleNode(rootnodename).ChildNodes;
    }
}
