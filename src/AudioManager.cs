/*
 * Plays short sounds through four channels of pooled sources cloned from Prefab in Start. Each
 * play call moves its channel's index forward round-robin, then sets the clip, pitch and usually
 * the volume, and plays. Rapid sounds on one channel therefore overlap until the rotation wraps
 * and cuts off the oldest. The FromString methods load clips asynchronously by Resources path.
 * They and Audio2StringArrayRand count loads in Licznik, which unloads unused assets once the
 * count passes 300.
 */
using UnityEngine.Advertisements;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

public class AudioManager : MonoBehaviour
{
	public AudioSource MusicSource;

	/// <summary>
	/// Every play call reads an AudioSource from each clone, so Prefab must have one.
	/// </summary>
	public GameObject Prefab;

    public GameObject[] Audio1;
    public GameObject[] Audio2;
    public GameObject[] Audio3;
    public GameObject[] Audio4;

    /// <summary>
    /// Each index moves before use and wraps after 2: starting at 0 the slots go 1, 2, 0, 1, so
    /// only slots 0 to 2 ever play.
    /// </summary>
    int a1 = 0;
    int a2 = 0;
    int a3 = 0;
    int a4 = 0;

	public static AudioManager instance;

    /// <summary>
    /// Writing LicznikT directly skips the unload check in the Licznik setter.
    /// </summary>
    public int LicznikT = 0;
    public int Licznik
    {
        set
        {
            LicznikT = value;
            if (LicznikT > 300)
            {
                // Resetting through the property sets 0, which does not trigger again; the 301st
                // load is the one that unloads.
                Licznik = 0;
                Resources.UnloadUnusedAssets();
            }
        }
        get
        {
            return LicznikT;
        }
    }

	void Awake () {
		instance = this;
	}

	void Start () {
		// Play calls made before Start has run find no sources.
		StworzObiekty();
	}

	public void StworzObiekty () {
	   Audio1 = new GameObject[4];
	   Audio2 = new GameObject[4];
	   Audio3 = new GameObject[4];
	   Audio4 = new GameObject[4];

	    for(int i = 0; i < 4; i++) {
		  Audio1[i] = Instantiate(Prefab);
		  // The clones are children of this object, so they go away with it.
		  Audio1[i].transform.parent = transform;
		  Audio1[i].name = "Audio1_"+i;

		  Audio2[i] = Instantiate(Prefab);
		  Audio2[i].transform.parent = transform;
		  Audio2[i].name = "Audio2_"+i;

		  Audio3[i] = Instantiate(Prefab);
		  Audio3[i].transform.parent = transform;
		  Audio3[i].name = "Audio3_"+i;

		  Audio4[i] = Instantiate(Prefab);
		  Audio4[i].transform.parent = transform;
		  Audio4[i].name = "Audio4_"+i;
		}
	}

	public void UsunObiekty () {
	    // Loops by the length of Audio1, which StworzObiekty makes the same for all four arrays.
	    // Call StworzObiekty again before playing after this.
	    for(int i = 0; i < Audio1.Length; i++) {
		  Destroy(Audio1[i]);
		  Destroy(Audio2[i]);
		  Destroy(Audio3[i]);
		  Destroy(Audio4[i]);
		}
	}

	/// <summary>
	/// No volume is set, so the slot keeps the volume from its last use.
	/// </summary>
	public void Audio1S (AudioClip Dzwiek, float pichx) {
		if (a1 < 2) {
			a1++;
		} else {
			a1 = 0;
		}
		Audio1[a1].GetComponent<AudioSource>().clip = Dzwiek;
		Audio1[a1].GetComponent<AudioSource>().pitch = pichx;
		Audio1[a1].GetComponent<AudioSource>().Play();
	}

	public void Audio1FromString (string Sciezka, float pichx, float Volume) {
		StartCoroutine(Audio1FromStringE(Sciezka, pichx, Volume));
	}

	IEnumerator Audio1FromStringE (string Sciezka, float pichx, float Volume) {
		ResourceRequest request = Resources.LoadAsync(Sciezka, typeof(AudioClip));
		yield return request;
		AudioClip AudioPlik = request.asset as AudioClip;
		// The slot is chosen only once the load finishes, so sounds take slots in load order
		// rather than call order; a path that does not resolve plays a null clip.
		if (a1 < 2) {
			a1++;
		} else {
			a1 = 0;
		}
		Audio1[a1].GetComponent<AudioSource>().clip = AudioPlik;
		Audio1[a1].GetComponent<AudioSource>().pitch = pichx;
		Audio1[a1].GetComponent<AudioSource>().volume = Volume;
		Audio1[a1].GetComponent<AudioSource>().Play();
		// Only the path-loading methods count toward the unload threshold; the ones that take a
		// clip do not.
		Licznik++;
	}

	public void Audio2S (AudioClip Dzwiek, float pichx, float Volum) {
		if (a2 < 2) {
			a2++;
		} else {
			a2 = 0;
		}
		Audio2[a2].GetComponent<AudioSource>().volume = Volum;
		Audio2[a2].GetComponent<AudioSource>().clip = Dzwiek;
		Audio2[a2].GetComponent<AudioSource>().pitch = pichx;
		Audio2[a2].GetComponent<AudioSource>().Play();
	}

	public void Audio2FromString (string Sciezka, float pichx, float Volume) {
		StartCoroutine(Audio2FromStringE(Sciezka, pichx, Volume));
	}

	IEnumerator Audio2FromStringE (string Sciezka, float pichx, float Volume) {
		ResourceRequest request = Resources.LoadAsync(Sciezka, typeof(AudioClip));
		yield return request;
		AudioClip AudioPlik = request.asset as AudioClip;
		if (a2 < 2) {
			a2++;
		} else {
			a2 = 0;
		}
		Audio2[a2].GetComponent<AudioSource>().clip = AudioPlik;
		Audio2[a2].GetComponent<AudioSource>().pitch = pichx;
		Audio2[a2].GetComponent<AudioSource>().volume = Volume;
		Audio2[a2].GetComponent<AudioSource>().Play();
		Licznik++;
	}

	public void Audio2StringArrayRand (string[] StringArray, float pichx, float Volume) {
		// Loads synchronously and adds the "Audio/" prefix itself, unlike the FromString methods,
		// which take a full path. The integer Range excludes its upper bound, so any element can
		// be picked, and an empty array fails on index 0.
		AudioClip AudioPlik = Resources.Load("Audio/"+StringArray[UnityEngine.Random.Range(0,StringArray.Length)], typeof(AudioClip)) as AudioClip;
		if (a2 < 2) {
			a2++;
		} else {
			a2 = 0;
		}
		Audio2[a2].GetComponent<AudioSource>().clip = AudioPlik;
		Audio2[a2].GetComponent<AudioSource>().pitch = pichx;
		Audio2[a2].GetComponent<AudioSource>().volume = Volume;
		Audio2[a2].GetComponent<AudioSource>().Play();
		Licznik++;
	}

	public void Audio3S (AudioClip Dzwiek, float pichx, float Volum) {
		if (a3 < 2) {
			a3++;
		} else {
			a3 = 0;
		}
		Audio3[a3].GetComponent<AudioSource>().volume = Volum;
		Audio3[a3].GetComponent<AudioSource>().clip = Dzwiek;
		Audio3[a3].GetComponent<AudioSource>().pitch = pichx;
		Audio3[a3].GetComponent<AudioSource>().Play();
	}

	public void Audio3FromString (string Sciezka, float pichx, float Volume) {
		StartCoroutine(Audio3FromStringE(Sciezka, pichx, Volume));
	}

	IEnumerator Audio3FromStringE (string Sciezka, float pichx, float Volume) {
		ResourceRequest request = Resources.LoadAsync(Sciezka, typeof(AudioClip));
		yield return request;
		AudioClip AudioPlik = request.asset as AudioClip;
		if (a3 < 2) {
			a3++;
		} else {
			a3 = 0;
		}
		Audio3[a3].GetComponent<AudioSource>().clip = AudioPlik;
		Audio3[a3].GetComponent<AudioSource>().pitch = pichx;
		Audio3[a3].GetComponent<AudioSource>().volume = Volume;
		Audio3[a3].GetComponent<AudioSource>().Play();
		Licznik++;
	}

	public void Audio4FromString (string Sciezka, float pichx, float Volume) {
		StartCoroutine(Audio4FromStringE(Sciezka, pichx, Volume));
	}

	IEnumerator Audio4FromStringE (string Sciezka, float pichx, float Volume) {
		ResourceRequest request = Resources.LoadAsync(Sciezka, typeof(AudioClip));
		yield return request;
		AudioClip AudioPlik = request.asset as AudioClip;
		if (a4 < 2) {
			a4++;
		} else {
			a4 = 0;
		}
		Audio4[a4].GetComponent<AudioSource>().clip = AudioPlik;
		Audio4[a4].GetComponent<AudioSource>().pitch = pichx;
		Audio4[a4].GetComponent<AudioSource>().volume = Volume;
		Audio4[a4].GetComponent<AudioSource>().Play();
		Licznik++;
	}

	/// <summary>
	/// No volume is set here either.
	/// </summary>
	public void Audio4S (AudioClip Dzwiek, float pichx) {
		if (a4 < 2) {
			a4++;
		} else {
			a4 = 0;
		}
		Audio4[a4].GetComponent<AudioSource>().clip = Dzwiek;
		Audio4[a4].GetComponent<AudioSource>().pitch = pichx;
		Audio4[a4].GetComponent<AudioSource>().Play();
	}

	public void Audio4S_3D (AudioClip Dzwiek, float pichx, Vector3 poz) {
		if (a4 < 2) {
			a4++;
		} else {
			a4 = 0;
		}
		// The slot keeps this position for later Audio4 calls that land on it.
		Audio4[a4].transform.position = poz;
		Audio4[a4].GetComponent<AudioSource>().clip = Dzwiek;
		Audio4[a4].GetComponent<AudioSource>().pitch = pichx;
		Audio4[a4].GetComponent<AudioSource>().Play();
	}

	public void AudioRandom (AudioClip clip1, AudioClip clip2, AudioClip clip3, int ktoreZrodlo, float Volum) {
		// The integer draw gives 0, 1 or 2 and picks clip1, clip2 or clip3. The pitch is one
		// random value from 0.832 to 1.111. A ktoreZrodlo other than 1 to 3 plays nothing, channel
		// 4 cannot be chosen, and Licznik is not counted.
		int Radnomowy = UnityEngine.Random.Range(0,3);
		float LosowyTon = UnityEngine.Random.Range(0.832f,1.111f);
		if (ktoreZrodlo == 1) {
			if (Radnomowy == 0) {
				if (a1 < 2) {
					a1++;
				} else {
					a1 = 0;
				}
				Audio1[a1].GetComponent<AudioSource>().clip = clip1;
				Audio1[a1].GetComponent<AudioSource>().pitch = LosowyTon;
				Audio1[a1].GetComponent<AudioSource>().volume = Volum;
				Audio1[a1].GetComponent<AudioSource>().Play();
			} else if (Radnomowy == 1) {
				if (a1 < 2) {
					a1++;
				} else {
					a1 = 0;
				}
				Audio1[a1].GetComponent<AudioSource>().clip = clip2;
				Audio1[a1].GetComponent<AudioSource>().pitch = LosowyTon;
				Audio1[a1].GetComponent<AudioSource>().volume = Volum;
				Audio1[a1].GetComponent<AudioSource>().Play();
			} else if (Radnomowy == 2) {
				if (a1 < 2) {
					a1++;
				} else {
					a1 = 0;
				}
				Audio1[a1].GetComponent<AudioSource>().clip = clip3;
				Audio1[a1].GetComponent<AudioSource>().pitch = LosowyTon;
				Audio1[a1].GetComponent<AudioSource>().volume = Volum;
				Audio1[a1].GetComponent<AudioSource>().Play();
			}
		} else if (ktoreZrodlo == 2) {
			if (Radnomowy == 0) {
				if (a2 < 2) {
					a2++;
				} else {
					a2 = 0;
				}
				Audio2[a2].GetComponent<AudioSource>().clip = clip1;
				Audio2[a2].GetComponent<AudioSource>().pitch = LosowyTon;
				Audio2[a2].GetComponent<AudioSource>().volume = Volum;
				Audio2[a2].GetComponent<AudioSource>().Play();
			} else if (Radnomowy == 1) {
				if (a2 < 2) {
					a2++;
				} else {
					a2 = 0;
				}
				Audio2[a2].GetComponent<AudioSource>().clip = clip2;
				Audio2[a2].GetComponent<AudioSource>().pitch = LosowyTon;
				Audio2[a2].GetComponent<AudioSource>().volume = Volum;
				Audio2[a2].GetComponent<AudioSource>().Play();
			} else if (Radnomowy == 2) {
				if (a2 < 2) {
					a2++;
				} else {
					a2 = 0;
				}
				Audio2[a2].GetComponent<AudioSource>().clip = clip3;
				Audio2[a2].GetComponent<AudioSource>().pitch = LosowyTon;
				Audio2[a2].GetComponent<AudioSource>().volume = Volum;
				Audio2[a2].GetComponent<AudioSource>().Play();
			}
		} else if (ktoreZrodlo == 3) {
			if (Radnomowy == 0) {
				if (a3 < 2) {
					a3++;
				} else {
					a3 = 0;
				}
				Audio3[a3].GetComponent<AudioSource>().clip = clip1;
				Audio3[a3].GetComponent<AudioSource>().pitch = LosowyTon;
				Audio3[a3].GetComponent<AudioSource>().volume = Volum;
				Audio3[a3].GetComponent<AudioSource>().Play();
			} else if (Radnomowy == 1) {
				if (a3 < 2) {
					a3++;
				} else {
					a3 = 0;
				}
				Audio3[a3].GetComponent<AudioSource>().clip = clip2;
				Audio3[a3].GetComponent<AudioSource>().pitch = LosowyTon;
				Audio3[a3].GetComponent<AudioSource>().volume = Volum;
				Audio3[a3].GetComponent<AudioSource>().Play();
			} else if (Radnomowy == 2) {
				if (a3 < 2) {
					a3++;
				} else {
					a3 = 0;
				}
				Audio3[a3].GetComponent<AudioSource>().clip = clip3;
				Audio3[a3].GetComponent<AudioSource>().pitch = LosowyTon;
				Audio3[a3].GetComponent<AudioSource>().volume = Volum;
				Audio3[a3].GetComponent<AudioSource>().Play();
			}
		}
	}
}
