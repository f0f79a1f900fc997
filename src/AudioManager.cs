using System.Collections.Generic;
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    /// <summary>
    /// Looks up the scene instance only while the cached one is null, so later calls skip the
    /// search.
    /// </summary>
    public static AudioManager GetInstance()
    {
        instance = null == instance ? (AudioManager) FindObjectOfType(typeof(AudioManager)) : instance;
        return instance;
    }

    private static AudioManager instance;

    [SerializeField]
    private List<GameObject> BackgroundSounds = new List<GameObject>();
    private System.Random random = new System.Random();

    private int currentBgMusic;

    public bool IsPlayerMasterAlive = true;


    // Start is called before the first frame update
    void Start()
    {
        InitNewBgMusic(BackgroundSounds);
    }

    // Update is called once per frame
    void Update()
    {
        // Assumes BackgroundSounds is not empty and that each entry carries an AudioSource.
        var currentMusic = BackgroundSounds[currentBgMusic].GetComponent<AudioSource>();

        // Music is replaced only while the player is alive, so a finished track stays silent after
        // death.
        if (false == currentMusic.isPlaying && IsPlayerMasterAlive)
        {
            Debug.Log("Give me new bg music");
            PlayNewBgMusic();
        }
    }

    /// <summary>
    /// Deactivating the objects stops every track, and Update then sees the current one as not
    /// playing.
    /// </summary>
    public void TurnOffBgMusic()
    {
        foreach(var bgMusic in BackgroundSounds)
        {
            bgMusic.SetActive(false);
        }
    }

    private void PlayNewBgMusic()
    {
        // With one track or fewer there is nothing to exclude, so the same list is reused.
        if (BackgroundSounds.Count > 1)
        {
            var otherBgSounds = new List<GameObject>();

            foreach (var i in BackgroundSounds)
            {
                if (i != BackgroundSounds[currentBgMusic])
                {
                    otherBgSounds.Add(i);
                }
            }

            // Here currentBgMusic briefly holds an index into otherBgSounds, not into
            // BackgroundSounds.
            InitNewBgMusic(otherBgSounds);
            // Converts that index back into BackgroundSounds; with tracks A, B and C playing B,
            // choosing otherBgSounds index 1 gives C, index 2.
            currentBgMusic = BackgroundSounds.IndexOf(otherBgSounds[currentBgMusic]);
        }
        else InitNewBgMusic(BackgroundSounds);
    }

    private void InitNewBgMusic(List<GameObject> data)
    {
        // Random.Next(count) returns 0 to count-1, and an empty list would fail on the next index
        // lookup.
        currentBgMusic = random.Next(data.Count);

        foreach(var bs in data)
        {
            bs.SetActive(false);
        }

        data[currentBgMusic].SetActive(true);
    }
}
