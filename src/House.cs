/*
 * Destructible building that loses one hp per bullet and, at zero, hides itself and marks its
 * mission target as over.
 */
using UnityEngine;

public class House : MonoBehaviour {
    // Use this for initialization
    public int hp=100;
    public int maxhp;
    public GameObject expo;
    public CarHpCtrl hpbar;
    void Start()
    {
        maxhp = hp;
    }
    void OnTriggerEnter(Collider other)
    {
        // Once destroyed, further triggers are ignored.
        if (hp <= 0)
        {
            hp = 0;
            return;
        }
        if (LayerMask.LayerToName(other.gameObject.layer) == "Bullet")
        {
            hp--;     
            hpbar.SetHp((float)hp/maxhp);
            // The isOver check makes the explosion and sound happen only once.
            if (hp <= 0 && !GetComponent<GameMissonTarget>().isOver)
            {
                transform.localScale = Vector3.zero; 
                GetComponent<GameMissonTarget>().isOver = true;
                SoundEffect.PlayEffect3D("ps_Explo",transform.position);
                GameObject.Instantiate(expo,transform.position,Quaternion.Euler(0,0,0));
            }
        }
    }
}
