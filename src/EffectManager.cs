/*
 * Plays a sound and spawns a particle prefab for a numbered effect on one of two sides of the
 * scene. One instance is kept alive across scene loads and reached through the static
 * effectManager field, so callers need no reference of their own. Each Effect call first settles
 * the side from key2, then the height from key, writes the shared position field, and lastly the
 * switch picks the clips and prefab.
 */
using UnityEngine;

public class EffectManager : MonoBehaviour
{
    /// <summary>
    /// Fetched in Awake, so Effect relies on Awake having run; PlayOneShot lets several clips
    /// overlap on this one source.
    /// </summary>
    AudioSource audioSource;

    public AudioClip heal;
    public AudioClip attack;
    public AudioClip goust;
    public AudioClip down;
    public AudioClip kikai;
    public AudioClip kakutou;
    public AudioClip hikari;
    public AudioClip touketu;
    public AudioClip miryo;
    public AudioClip doku;
    public AudioClip zyou;
    public AudioClip mahi;

    public GameObject Fxattack;
    public GameObject FxHeal;
    public GameObject FxIn;
    public GameObject FxYou;
    public GameObject FxHikou;
    public GameObject Fxayakasi;
    public GameObject Fxkemono;
    public GameObject Fxkakutou;
    public GameObject Fxzyuku;
    public GameObject Fxkikai;
    public GameObject Fxmahi;
    public GameObject Fxdoku;
    public GameObject Fxtouketu;
    public GameObject FxMero;
    public GameObject FxPu;
    public GameObject FxStar;
    public GameObject Fxdoku2;
    public GameObject FxKori;

    public GameObject Fxbatugun;
    public GameObject Fximaiti;

    /// <summary>
    /// Holds the first EffectManager to wake; any later copy destroys itself in Awake.
    /// </summary>
    public static EffectManager effectManager;

    /// <summary>
    /// Overwritten by every Effect call before the switch reads it, so it carries nothing useful
    /// from one call to the next.
    /// </summary>
    Vector3 position;

    private void Awake()
    {
        audioSource = gameObject.GetComponent<AudioSource>();
        //シングルトン
        if (EffectManager.effectManager == null)
        {
            // The first instance claims the slot and its GameObject survives scene loads; any
            // instance that wakes after it finds the slot taken and is destroyed.
            EffectManager.effectManager = this;
            DontDestroyOnLoad(gameObject);//シーン切り替わっても消えない
        }
        else
        {
            //すでにインスタンスが生成されていたら破棄
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// key selects the effect and key2 the side: 0 means the x -2.7 side, any other value the x 3.2
    /// side. A key with no case still sets position but plays and spawns nothing.
    /// </summary>
    public void Effect(int key, int key2)
    {
        // Keys 17, 18 and 13 show on the side opposite to key2: 0 becomes 1 and any other value
        // becomes 0, so Effect(17, 0) spawns at (3.2, 0.6, -5.5).
        if(key==17||key==18||key==13)
        {
            if(key2==0)
            {
                key2 = 1;
            }else
            {
                key2 = 0;
            }
        }

        if (key2 == 0)
        {
            // This group spawns above the default height of 0.8; since 13 is flipped first,
            // Effect(13, 0) ends up at (3.2, 1.6, -5.5) instead.
            if ((key == 5) || (key == 7) || (key == 8) || (key == 9) || (key == 10) || (key == 12) || (key == 13))
            {
                position = new Vector3(-2.7f, 1.8f, -6.5f);
            }
            else if (key == 16)
            {
                // Key 16 sits at y 1.8, the same spot as the raised group.
                position = new Vector3(-2.7f, 1.8f, -6.5f);
            }else if(key==20||key==21)
            {
                // Keys 20 and 21 spawn highest, and at z -5.5 rather than the -6.5 used by the
                // other spots on this side.
                position = new Vector3(-2.7f, 3.5f, -5.5f);
            }
            else
            {
                position = new Vector3(-2.7f, 0.8f, -6.5f);
            }
        }
        else
        {
            // Same grouping as above, but this side uses x 3.2 and z -5.5 for every key, with
            // heights 1.6, 3.5 and 0.6.
            if ((key == 5) || (key == 7) || (key == 8) || (key == 9) || (key == 10) || (key == 12) || (key == 13))
            {
                position = new Vector3(3.2f, 1.6f, -5.5f);
            }
            else if (key == 16)
            {
                // Key 16 also sits at y 1.6 here.
                position = new Vector3(3.2f, 1.6f, -5.5f);
            }
            else if (key == 20 || key == 21)
            {
                position = new Vector3(3.2f, 3.5f, -5.5f);
            }
            else
            {
                position = new Vector3(3.2f, 0.6f, -5.5f);
            }
        }

        switch (key)
        {
            // Every case spawns its prefab at position with the same rotation of -90 degrees about
            // x.
            case 1:
                audioSource.PlayOneShot(kakutou);
                Instantiate(Fxkakutou, position, Quaternion.Euler(-90, 0, 0));
                break;
            // Cases 2, 7 and 11 call PlayOneShot twice, so both clips sound together on the one
            // AudioSource.
            case 2:
                audioSource.PlayOneShot(hikari);
                Instantiate(FxIn, position, Quaternion.Euler(-90, 0, 0));
                audioSource.PlayOneShot(attack);
                break;
            case 3:
                audioSource.PlayOneShot(mahi);
                Instantiate(Fxmahi, position, Quaternion.Euler(-90, 0, 0));
                break;
            case 4:
                audioSource.PlayOneShot(kakutou);
                Instantiate(Fxzyuku, position, Quaternion.Euler(-90, 0, 0));
                break;
            case 5:
                audioSource.PlayOneShot(kikai);
                Instantiate(Fxkikai, position, Quaternion.Euler(-90, 0, 0));
                break;
            case 6:
                audioSource.PlayOneShot(attack);
                Instantiate(Fxkemono, position, Quaternion.Euler(-90, 0, 0));
                break;
            case 7:
                audioSource.PlayOneShot(hikari);
                Instantiate(FxYou, position, Quaternion.Euler(-90, 0, 0));
                audioSource.PlayOneShot(attack);
                break;
            case 8:
                audioSource.PlayOneShot(miryo);
                Instantiate(FxMero, position, Quaternion.Euler(-90, 0, 0));
                break;
            case 9:
                audioSource.PlayOneShot(touketu);
                Instantiate(FxKori, position, Quaternion.Euler(-90, 0, 0));
                break;
            case 10:
                audioSource.PlayOneShot(zyou);
                Instantiate(FxPu, position, Quaternion.Euler(-90, 0, 0));
                break;
            case 11:
                audioSource.PlayOneShot(goust);
                Instantiate(Fxayakasi, position, Quaternion.Euler(-90, 0, 0));
                audioSource.PlayOneShot(attack);
                break;
            // Uses the FxPu prefab like case 10, but with the down clip.
            case 12:
                audioSource.PlayOneShot(down);
                Instantiate(FxPu, position, Quaternion.Euler(-90, 0, 0));
                break;
            case 13:
                audioSource.PlayOneShot(heal);
                Instantiate(FxStar, position, Quaternion.Euler(-90, 0, 0));
                break;
            case 14:
                audioSource.PlayOneShot(doku);
                Instantiate(Fxdoku, position, Quaternion.Euler(-90, 0, 0));
                break;
            case 15:
                audioSource.PlayOneShot(attack);
                Instantiate(Fxattack, position, Quaternion.Euler(-90, 0, 0));
                break;
            case 16:
                audioSource.PlayOneShot(kakutou);
                Instantiate(FxHikou, position, Quaternion.Euler(-90, 0, 0));
                break;
            case 17:
                audioSource.PlayOneShot(heal);
                Instantiate(FxHeal, position, Quaternion.Euler(-90, 0, 0));
                break;
            // Same clip and prefab as case 17, and flipped to the other side in the same way.
            case 18:
                audioSource.PlayOneShot(heal);
                Instantiate(FxHeal, position, Quaternion.Euler(-90, 0, 0));
                break;
            case 19:
                audioSource.PlayOneShot(doku);
                Instantiate(Fxdoku2, position, Quaternion.Euler(-90, 0, 0));
                break;
            // Keys 20 and 21 spawn a prefab with no sound.
            case 20:
                Instantiate(Fxbatugun, position, Quaternion.Euler(-90, 0, 0));
                break;
            case 21:
                Instantiate(Fximaiti, position, Quaternion.Euler(-90, 0, 0));
                break;
            // Spawns Fxattack like case 15 but silently; 99 is in no height group, so it uses the
            // default height.
            case 99:
                Instantiate(Fxattack, position, Quaternion.Euler(-90, 0, 0));
                break;
        }
    }
}
