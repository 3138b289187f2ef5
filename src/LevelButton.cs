/*
 * Level-select tile that shows the level number, a lock, or the stars earned, all read from
 * PlayerPrefs. Press and release give visual feedback, and a completed press stores the level in
 * GameData and loads the level scene.
 */
using UnityEngine;
public class LevelButton : MonoBehaviour {
    public int level;
    public tk2dButton button;
    public tk2dSprite sprite;
    public tk2dSprite number;
    public tk2dSprite[] stars;
    bool Down;
    public tk2dSprite suo;
    bool isunlock;
    public int levelkId;
	Transform theleveltxt;
    // Use this for initialization
    void Start()
    {
		GameObject levelText=(GameObject)Instantiate(Resources.Load("levelnumber"));
		levelText.transform.parent=transform;
		levelText.transform.localPosition=new Vector3(0,0,-4);
		levelText.GetComponent<EasyFontTextMesh>().Text=level.ToString();
		theleveltxt=levelText.transform;
        // A level is open only if it is marked in PlayerPrefs and the total stars meet its group's
        // requirement from GameData.levelkstar; without the "allstars" key, the total counts as 0.
        if (PlayerPrefs.GetInt("level"+level,0)==1 && PlayerPrefs.GetInt("allstars") >= GameData.levelkstar[levelkId])
        {
            suo.gameObject.transform.localScale = new Vector3(0, 0, 0);
            switch (PlayerPrefs.GetInt("levelstars" + level, 0))
            {
                case 1: stars[0].color = new Color(1, 1, 1, 1);
                    break;
                case 2: stars[0].color = new Color(1, 1, 1, 1);
                    stars[1].color = new Color(1, 1, 1, 1);
                    break;
                case 3:
                    stars[0].color = new Color(1, 1, 1, 1);
                    stars[1].color = new Color(1, 1, 1, 1);
                    stars[2].color = new Color(1, 1, 1, 1);
                    break;
                default:
                    break;
            }
			if(PlayerPrefs.GetInt("levelstars" + level, 0)!=0)
            {
				stars[0].transform.localScale=Vector3.one;

				// A stored count of 2, for example, shows the sprite "win_stars2" on the first
				// star.
				stars[0].SetSprite("win_stars"+PlayerPrefs.GetInt("levelstars" + level, 0));
			}
            isunlock = true;
        }
        else
        {
			theleveltxt.localScale=new Vector3(0,0,0);
            stars[0].gameObject.transform.localScale = new Vector3(0, 0, 0);
            stars[1].gameObject.transform.localScale = new Vector3(0, 0, 0);
            stars[2].gameObject.transform.localScale = new Vector3(0, 0, 0);
        }
        button.ButtonPressedEvent += OnLevel;
        button.ButtonDownEvent += OnDown;
        button.ButtonUpEvent += OnUp;

    }

    void OnLevel(tk2dButton evt)
    {
        GameData.nowLevel = level;
		// GameData.nowLevel is what LevelLoad reads to instantiate the prefab named "Level" plus
		// that number.
		LoadingCtrl.ChangeScene("Level2");
    }
    void OnDown(tk2dButton evt)
    {
        sprite.color = new Color(0.75f, 0.75f, 1, 1);
        // Down moves the tile 3 units along z and up moves it back, so each press and release pair
        // cancels out.
        transform.position=new Vector3(transform.position.x,transform.position.y,transform.position.z-3);
        Down = true;
    }
    void OnUp(tk2dButton evt)
    {
        sprite.color = new Color(1, 1, 1, 1);
        transform.position=new Vector3(transform.position.x,transform.position.y,transform.position.z+3);
        Down = false;
    }

	// Update is called once per frame
	void Update () {
	

	}
}
