/*
 * Plays one-shot sound effects chosen by an SEType value through a single persistent AudioSource.
 * Awake keeps the first instance in the static seManager field and destroys any later copy, so
 * callers use SeManager.seManager.PlaySE and only the first object's Inspector clips are heard.
 * PlaySE compares the type against each case in turn and hands the matching clip to PlayOneShot.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

//サウンドマネージャー
public class SeManager : MonoBehaviour
{
    /// <summary>
    /// Cached once in Awake from the same GameObject; PlaySE relies on it being present.
    /// </summary>
    private AudioSource audioSource;

    public AudioClip Enter;
    public AudioClip Booo;
    public AudioClip CurMove;
    public AudioClip Cancel;
    public AudioClip door;
    public AudioClip money;
    public AudioClip syan;
    public AudioClip move;
    public AudioClip piron;
    public AudioClip bell;
    public AudioClip zun1;
    public AudioClip zun2;
    public AudioClip zun3;
    public AudioClip miss;
    public AudioClip win;
    public AudioClip lose;
    public AudioClip Lvup;
    public AudioClip miryo;
    public AudioClip heal;
    public AudioClip attack;
    public AudioClip page;
    public AudioClip tozyo1;
    public AudioClip tozyo2;
    

    /// <summary>
    /// Static and set only by the first instance to wake, so it stays valid across scene loads
    /// while that object lives.
    /// </summary>
    public static SeManager seManager;

    private void Awake()
    {
        // singleton化
        // ゲームループ中のSeManagerが複数存在している場合は、突如破壊される。
        // 最後に取得したObjectはCleanされるため。
        audioSource = gameObject.GetComponent<AudioSource>();
        if (seManager == null)
        {
            seManager = this;
            // ゲームループ中はDestroyしない。
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            // 既にSeManagerがいる場合は破壊する。
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Each case is a separate if, and a type with no case here plays nothing. PlayOneShot layers
    /// the clip over any sound already playing instead of replacing it, so quick repeated calls,
    /// such as fast cursor moves, can overlap.
    /// </summary>
    public void PlaySE(SEType type)
    {
        // Inspecterで設定したAudioClipを再生します

        if (type == SEType.enter)
        {
            audioSource.PlayOneShot(Enter);
        }
        if (type == SEType.boo)
        {
            audioSource.PlayOneShot(Booo);
        }

        if (type == SEType.cur)
        {
            audioSource.PlayOneShot(CurMove);
        }

        if (type == SEType.can)
        {
            audioSource.PlayOneShot(Cancel);
        }

        if (type == SEType.door)
        {
            audioSource.PlayOneShot(door);
        }

        if (type == SEType.money)
        {
            audioSource.PlayOneShot(money);
        }
        if (type == SEType.syan)
        {
            audioSource.PlayOneShot(syan);
        }

        if (type == SEType.move)
        {
            audioSource.PlayOneShot(move);
        }

        if (type == SEType.piron)
        {
            audioSource.PlayOneShot(piron);
        }

        if (type == SEType.bell)
        {
            audioSource.PlayOneShot(bell);
        }

        if (type == SEType.zun1)
        {
            audioSource.PlayOneShot(zun1);
        }

        if (type == SEType.zun2)
        {
            audioSource.PlayOneShot(zun2);
        }

        if (type == SEType.zun3)
        {
            audioSource.PlayOneShot(zun3);
        }

        if (type == SEType.miss)
        {
            audioSource.PlayOneShot(miss);
        }

        if (type == SEType.win)
        {
            audioSource.PlayOneShot(win);
        }

        if (type == SEType.lose)
        {
            audioSource.PlayOneShot(lose);
        }

        if (type == SEType.Lvup)
        {
            audioSource.PlayOneShot(Lvup);
        }

        if (type == SEType.miryo)
        {
            audioSource.PlayOneShot(miryo);
        }

        if (type == SEType.heal)
        {
            audioSource.PlayOneShot(heal);
        }
        if (type == SEType.attack)
        {
            audioSource.PlayOneShot(attack);
        }

        if (type == SEType.page)
        {
            audioSource.PlayOneShot(page);
        }

        if (type == SEType.tozyo1)
        {
            audioSource.PlayOneShot(tozyo1);
        }

        if (type == SEType.tozyo2)
        {
            audioSource.PlayOneShot(tozyo2);
        }

    }
}
