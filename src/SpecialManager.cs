/*
 * Drives a challenge-select screen of 40 tiles for eight puzzle sets. Awake hides set buttons
 * according to saved progress, loads the saved state of every tile of all eight sets into
 * pantallas, and then picks, plays or pauses the background music. Choosing a set through
 * ChangeLevel starts a ten-step timed cascade, Fliparla1 to Fliparla10, which flips and recolours
 * eight tiles at a time with pillarColor; Start also calls ChangeLevel for the set last played.
 * While that cascade runs, siono is false, so both ChangeLevel and changeToScene ignore input.
 * changeToScene writes the chosen puzzle's identifiers into the shared EstadoJuego state and loads
 * the game scene.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class SpecialManager : MonoBehaviour {
    /// <summary>
    /// Awake picks one of these four clips from EstadoJuego.lastChalenger: sets 1 and 5 use the
    /// first, 2 and 6 the second, 3 and 7 the third, and 4 and 8 the fourth.
    /// </summary>
    public AudioClip audioValencia;
    public AudioClip audioParis;
    public AudioClip audioNewYork;
    public AudioClip audioEgipto;
    /// <summary>
    /// Buttons for the eight sets. Awake deactivates 2 to 4 depending on the saved Mundo value, and
    /// 5 to 8 while EXTRA_LEVELS_1 is 0.
    /// </summary>
    public GameObject chalen1;
    public GameObject chalen2;
    public GameObject chalen3;
    public GameObject chalen4;
    public GameObject chalen5;
    public GameObject chalen6;
    public GameObject chalen7;
    public GameObject chalen8;
    /// <summary>
    /// Start hides this helper's banner, and changeToScene shows an interstitial before leaving
    /// unless REMOVE_ADS is nonzero.
    /// </summary>
    public AdMobScript admob;
    /// <summary>
    /// Currently selected set, 1 to 8. It picks the pantallas row (modo - 1), the colour pair in
    /// pillarColor and the key prefix in changeToScene, so any other value would index outside the
    /// array.
    /// </summary>
    int modo = 1;
    /// <summary>
    /// Ready flag. It is false from ChangeLevel until Fliparla10 finishes, which blocks a second
    /// cascade and any tile launch while the tiles are animating.
    /// </summary>
    bool siono = true;

    /// <summary>
    /// Saved state of every tile. Row r is set r + 1 (ce5, ce6, ce7, ce8, then ch5 to ch8) and
    /// column c is tile c + 1. "-1" marks a tile that cannot be opened, while "-2", the default of
    /// each set's first tile, gets the darker shade in pillarColor.
    /// </summary>
    string[,] pantallas = new string[8, 40];


    /// <summary>
    /// Unity runs Awake before Start, so pantallas and the button visibility are ready before Start
    /// may call ChangeLevel.
    /// </summary>
    void Awake() {
        // Worlds 1, 2 and 3 leave one, two and three of sets 1 to 4 visible. Any other value,
        // including 4, hides none of them.
        switch (PlayerPrefs.GetInt("Mundo", 1)) {
            case 1:
                chalen2.SetActive(false);
                chalen3.SetActive(false);
                chalen4.SetActive(false);
                break;
            case 2:
                chalen3.SetActive(false);
                chalen4.SetActive(false);
                break;
            case 3:
                chalen4.SetActive(false);
                break;
        }
        // The four extra sets stay hidden until EXTRA_LEVELS_1 is nonzero.
        if (PlayerPrefs.GetInt("EXTRA_LEVELS_1", 0) == 0) {
            chalen5.SetActive(false);
            chalen6.SetActive(false);
            chalen7.SetActive(false);
            chalen8.SetActive(false);
        }

        //Colores de cada casilla.
        pantallas[0, 0] = PlayerPrefs.GetString("ce50", "-2");
        Debug.Log(PlayerPrefs.GetString("ce50", "-2"));
        // Keys are the set prefix followed by the tile index with no separator, so tile index 13
        // of row 0 reads "ce513". A tile that was never saved defaults to "-1". Index 0 defaults
        // to "-2" instead, so the first tile of a set with no save data can always be opened.
        for (int j = 1; j < 40; j++) {
            pantallas[0, j] = PlayerPrefs.GetString("ce5" + j, "-1");
        }

        pantallas[1, 0] = PlayerPrefs.GetString("ce60", "-2");
        for (int j = 1; j < 40; j++) {
            pantallas[1, j] = PlayerPrefs.GetString("ce6" + j, "-1");
        }

        pantallas[2, 0] = PlayerPrefs.GetString("ce70", "-2");
        for (int j = 1; j < 40; j++) {
            pantallas[2, j] = PlayerPrefs.GetString("ce7" + j, "-1");
        }

        pantallas[3, 0] = PlayerPrefs.GetString("ce80", "-2");
        for (int j = 1; j < 40; j++) {
            pantallas[3, j] = PlayerPrefs.GetString("ce8" + j, "-1");
        }

        // Rows 4 to 7 repeat the size digits 5 to 8 of rows 0 to 3 with the ch prefix instead of
        // ce.
        pantallas[4, 0] = PlayerPrefs.GetString("ch50", "-2");
        for (int j = 1; j < 40; j++) {
            pantallas[4, j] = PlayerPrefs.GetString("ch5" + j, "-1");
        }

        pantallas[5, 0] = PlayerPrefs.GetString("ch60", "-2");
        for (int j = 1; j < 40; j++) {
            pantallas[5, j] = PlayerPrefs.GetString("ch6" + j, "-1");
        }

        pantallas[6, 0] = PlayerPrefs.GetString("ch70", "-2");
        for (int j = 1; j < 40; j++) {
            pantallas[6, j] = PlayerPrefs.GetString("ch7" + j, "-1");
        }

        pantallas[7, 0] = PlayerPrefs.GetString("ch80", "-2");
        for (int j = 1; j < 40; j++) {
            pantallas[7, j] = PlayerPrefs.GetString("ch8" + j, "-1");
        }

        // With Musica at 0 a track is chosen and played; any other value pauses the existing
        // Musica object instead.
        if (PlayerPrefs.GetInt("Musica", 0) == 0) {

            // baseChallenger alternates here. A load that finds it 0 assigns a clip, plays it and
            // sets it to 1. A load that finds it 1 only resets it to 0 and leaves the current
            // track untouched.
            if (EstadoJuego.estadoJuego.baseChallenger == 0) {
                // Default clip, which stays in place when lastChalenger is 0 or outside 1 to 8.
                GameObject.Find("Musica").GetComponent<AudioSource>().clip = audioValencia;
                if (EstadoJuego.estadoJuego.lastChalenger == 1 || EstadoJuego.estadoJuego.lastChalenger == 5) {
                    GameObject.Find("Musica").GetComponent<AudioSource>().clip = audioValencia;
                }
                else if (EstadoJuego.estadoJuego.lastChalenger == 2 || EstadoJuego.estadoJuego.lastChalenger == 6) {
                    GameObject.Find("Musica").GetComponent<AudioSource>().clip = audioParis;
                }
                else if (EstadoJuego.estadoJuego.lastChalenger == 3 || EstadoJuego.estadoJuego.lastChalenger == 7) {
                    GameObject.Find("Musica").GetComponent<AudioSource>().clip = audioNewYork;
                }
                else if (EstadoJuego.estadoJuego.lastChalenger == 4 || EstadoJuego.estadoJuego.lastChalenger == 8) {
                    GameObject.Find("Musica").GetComponent<AudioSource>().clip = audioEgipto;
                }
                // Play starts the chosen clip from the beginning.
                GameObject.Find("Musica").GetComponent<AudioSource>().Play();
                EstadoJuego.estadoJuego.baseChallenger = 1;
            } else {
                EstadoJuego.estadoJuego.baseChallenger = 0;
            }
        } else {
            GameObject.Find("Musica").GetComponent<AudioSource>().Pause();
        }
    }

    // Use this for initialization
    void Start () {
        admob.HideBanner();
        // lastChalenger holds the modo stored by changeToScene, 1 to 8, with 0 meaning none. When
        // it is 0, modo stays 1 and no cascade runs, so the tiles keep the look they have in the
        // scene until a set is chosen.
        if(EstadoJuego.estadoJuego.lastChalenger != 0) {
            ChangeLevel(EstadoJuego.estadoJuego.lastChalenger);
        }
    }
	
    /// <summary>
    /// Entry point for the set buttons; i becomes modo and must be 1 to 8. A call while siono is
    /// false is dropped rather than queued, so a tap during the cascade does nothing.
    /// </summary>
    public void ChangeLevel(int i) {
        
        if (siono) {
            modo = i;
            siono = false;
            Fliparla1();
        }
    }

    /// <summary>
    /// First cascade step. Each odd step sets EstChallen to 0 on eight tiles whose numbers share
    /// the same remainder mod 5 (here 1, 6, 11 … 36) and recolours them for the new modo. The next
    /// even step sets EstChallen back to 1 on the same tiles 0.1 s later.
    /// </summary>
    void Fliparla1() {
        GameObject.Find("Ch1").GetComponent<Animator>().SetInteger("EstChallen", 0);
        GameObject.Find("Ch6").GetComponent<Animator>().SetInteger("EstChallen", 0);
        GameObject.Find("Ch11").GetComponent<Animator>().SetInteger("EstChallen", 0);
        GameObject.Find("Ch16").GetComponent<Animator>().SetInteger("EstChallen", 0);
        GameObject.Find("Ch21").GetComponent<Animator>().SetInteger("EstChallen", 0);
        GameObject.Find("Ch26").GetComponent<Animator>().SetInteger("EstChallen", 0);
        GameObject.Find("Ch31").GetComponent<Animator>().SetInteger("EstChallen", 0);
        GameObject.Find("Ch36").GetComponent<Animator>().SetInteger("EstChallen", 0);

        pillarColor(1, GameObject.Find("Ch1"), GameObject.Find("I1"), GameObject.Find("T1"));
        pillarColor(6, GameObject.Find("Ch6"), GameObject.Find("I6"), GameObject.Find("T6"));
        pillarColor(11, GameObject.Find("Ch11"), GameObject.Find("I11"), GameObject.Find("T11"));
        pillarColor(16, GameObject.Find("Ch16"), GameObject.Find("I16"), GameObject.Find("T16"));
        pillarColor(21, GameObject.Find("Ch21"), GameObject.Find("I21"), GameObject.Find("T21"));
        pillarColor(26, GameObject.Find("Ch26"), GameObject.Find("I26"), GameObject.Find("T26"));
        pillarColor(31, GameObject.Find("Ch31"), GameObject.Find("I31"), GameObject.Find("T31"));
        pillarColor(36, GameObject.Find("Ch36"), GameObject.Find("I36"), GameObject.Find("T36"));

        // Invoke finds the next step by its name string, so renaming a Fliparla method means
        // changing this string too. The nine 0.1 s gaps make the whole cascade last about 0.9 s.
        Invoke("Fliparla2", 0.1f);
    }
    /// <summary>
    /// Completes the first group, then schedules the group 2, 7, 12 … 37.
    /// </summary>
    void Fliparla2() {
        GameObject.Find("Ch1").GetComponent<Animator>().SetInteger("EstChallen", 1);
        GameObject.Find("Ch6").GetComponent<Animator>().SetInteger("EstChallen", 1);
        GameObject.Find("Ch11").GetComponent<Animator>().SetInteger("EstChallen", 1);
        GameObject.Find("Ch16").GetComponent<Animator>().SetInteger("EstChallen", 1);
        GameObject.Find("Ch21").GetComponent<Animator>().SetInteger("EstChallen", 1);
        GameObject.Find("Ch26").GetComponent<Animator>().SetInteger("EstChallen", 1);
        GameObject.Find("Ch31").GetComponent<Animator>().SetInteger("EstChallen", 1);
        GameObject.Find("Ch36").GetComponent<Animator>().SetInteger("EstChallen", 1);
        Invoke("Fliparla3", 0.1f);
    }
    /// <summary>
    /// Same pattern for tiles 2, 7, 12 … 37.
    /// </summary>
    void Fliparla3() {
        GameObject.Find("Ch2").GetComponent<Animator>().SetInteger("EstChallen", 0);
        GameObject.Find("Ch7").GetComponent<Animator>().SetInteger("EstChallen", 0);
        GameObject.Find("Ch12").GetComponent<Animator>().SetInteger("EstChallen", 0);
        GameObject.Find("Ch17").GetComponent<Animator>().SetInteger("EstChallen", 0);
        GameObject.Find("Ch22").GetComponent<Animator>().SetInteger("EstChallen", 0);
        GameObject.Find("Ch27").GetComponent<Animator>().SetInteger("EstChallen", 0);
        GameObject.Find("Ch32").GetComponent<Animator>().SetInteger("EstChallen", 0);
        GameObject.Find("Ch37").GetComponent<Animator>().SetInteger("EstChallen", 0);

        pillarColor(2, GameObject.Find("Ch2"), GameObject.Find("I2"), GameObject.Find("T2"));
        pillarColor(7, GameObject.Find("Ch7"), GameObject.Find("I7"), GameObject.Find("T7"));
        pillarColor(12, GameObject.Find("Ch12"), GameObject.Find("I12"), GameObject.Find("T12"));
        pillarColor(17, GameObject.Find("Ch17"), GameObject.Find("I17"), GameObject.Find("T17"));
        pillarColor(22, GameObject.Find("Ch22"), GameObject.Find("I22"), GameObject.Find("T22"));
        pillarColor(27, GameObject.Find("Ch27"), GameObject.Find("I27"), GameObject.Find("T27"));
        pillarColor(32, GameObject.Find("Ch32"), GameObject.Find("I32"), GameObject.Find("T32"));
        pillarColor(37, GameObject.Find("Ch37"), GameObject.Find("I37"), GameObject.Find("T37"));

        Invoke("Fliparla4", 0.1f);
    }
    void Fliparla4() {
        GameObject.Find("Ch2").GetComponent<Animator>().SetInteger("EstChallen", 1);
        GameObject.Find("Ch7").GetComponent<Animator>().SetInteger("EstChallen", 1);
        GameObject.Find("Ch12").GetComponent<Animator>().SetInteger("EstChallen", 1);
        GameObject.Find("Ch17").GetComponent<Animator>().SetInteger("EstChallen", 1);
        GameObject.Find("Ch22").GetComponent<Animator>().SetInteger("EstChallen", 1);
        GameObject.Find("Ch27").GetComponent<Animator>().SetInteger("EstChallen", 1);
        GameObject.Find("Ch32").GetComponent<Animator>().SetInteger("EstChallen", 1);
        GameObject.Find("Ch37").GetComponent<Animator>().SetInteger("EstChallen", 1);
        Invoke("Fliparla5", 0.1f);
    }
    /// <summary>
    /// Same pattern for tiles 3, 8, 13 … 38.
    /// </summary>
    void Fliparla5() {
        GameObject.Find("Ch3").GetComponent<Animator>().SetInteger("EstChallen", 0);
        GameObject.Find("Ch8").GetComponent<Animator>().SetInteger("EstChallen", 0);
        GameObject.Find("Ch13").GetComponent<Animator>().SetInteger("EstChallen", 0);
        GameObject.Find("Ch18").GetComponent<Animator>().SetInteger("EstChallen", 0);
        GameObject.Find("Ch23").GetComponent<Animator>().SetInteger("EstChallen", 0);
        GameObject.Find("Ch28").GetComponent<Animator>().SetInteger("EstChallen", 0);
        GameObject.Find("Ch33").GetComponent<Animator>().SetInteger("EstChallen", 0);
        GameObject.Find("Ch38").GetComponent<Animator>().SetInteger("EstChallen", 0);

        pillarColor(3, GameObject.Find("Ch3"), GameObject.Find("I3"), GameObject.Find("T3"));
        pillarColor(8, GameObject.Find("Ch8"), GameObject.Find("I8"), GameObject.Find("T8"));
        pillarColor(13, GameObject.Find("Ch13"), GameObject.Find("I13"), GameObject.Find("T13"));
        pillarColor(18, GameObject.Find("Ch18"), GameObject.Find("I18"), GameObject.Find("T18"));
        pillarColor(23, GameObject.Find("Ch23"), GameObject.Find("I23"), GameObject.Find("T23"));
        pillarColor(28, GameObject.Find("Ch28"), GameObject.Find("I28"), GameObject.Find("T28"));
        pillarColor(33, GameObject.Find("Ch33"), GameObject.Find("I33"), GameObject.Find("T33"));
        pillarColor(38, GameObject.Find("Ch38"), GameObject.Find("I38"), GameObject.Find("T38"));

        Invoke("Fliparla6", 0.1f);
    }
    void Fliparla6() {
        GameObject.Find("Ch3").GetComponent<Animator>().SetInteger("EstChallen", 1);
        GameObject.Find("Ch8").GetComponent<Animator>().SetInteger("EstChallen", 1);
        GameObject.Find("Ch13").GetComponent<Animator>().SetInteger("EstChallen", 1);
        GameObject.Find("Ch18").GetComponent<Animator>().SetInteger("EstChallen", 1);
        GameObject.Find("Ch23").GetComponent<Animator>().SetInteger("EstChallen", 1);
        GameObject.Find("Ch28").GetComponent<Animator>().SetInteger("EstChallen", 1);
        GameObject.Find("Ch33").GetComponent<Animator>().SetInteger("EstChallen", 1);
        GameObject.Find("Ch38").GetComponent<Animator>().SetInteger("EstChallen", 1);
        Invoke("Fliparla7", 0.1f);
    }
    /// <summary>
    /// Same pattern for tiles 4, 9, 14 … 39.
    /// </summary>
    void Fliparla7() {
        GameObject.Find("Ch4").GetComponent<Animator>().SetInteger("EstChallen", 0);
        GameObject.Find("Ch9").GetComponent<Animator>().SetInteger("EstChallen", 0);
        GameObject.Find("Ch14").GetComponent<Animator>().SetInteger("EstChallen", 0);
        GameObject.Find("Ch19").GetComponent<Animator>().SetInteger("EstChallen", 0);
        GameObject.Find("Ch24").GetComponent<Animator>().SetInteger("EstChallen", 0);
        GameObject.Find("Ch29").GetComponent<Animator>().SetInteger("EstChallen", 0);
        GameObject.Find("Ch34").GetComponent<Animator>().SetInteger("EstChallen", 0);
        GameObject.Find("Ch39").GetComponent<Animator>().SetInteger("EstChallen", 0);

        pillarColor(4, GameObject.Find("Ch4"), GameObject.Find("I4"), GameObject.Find("T4"));
        pillarColor(9, GameObject.Find("Ch9"), GameObject.Find("I9"), GameObject.Find("T9"));
        pillarColor(14, GameObject.Find("Ch14"), GameObject.Find("I14"), GameObject.Find("T14"));
        pillarColor(19, GameObject.Find("Ch19"), GameObject.Find("I19"), GameObject.Find("T19"));
        pillarColor(24, GameObject.Find("Ch24"), GameObject.Find("I24"), GameObject.Find("T24"));
        pillarColor(29, GameObject.Find("Ch29"), GameObject.Find("I29"), GameObject.Find("T29"));
        pillarColor(34, GameObject.Find("Ch34"), GameObject.Find("I34"), GameObject.Find("T34"));
        pillarColor(39, GameObject.Find("Ch39"), GameObject.Find("I39"), GameObject.Find("T39"));

        Invoke("Fliparla8", 0.1f);
    }
    void Fliparla8() {
        GameObject.Find("Ch4").GetComponent<Animator>().SetInteger("EstChallen", 1);
        GameObject.Find("Ch9").GetComponent<Animator>().SetInteger("EstChallen", 1);
        GameObject.Find("Ch14").GetComponent<Animator>().SetInteger("EstChallen", 1);
        GameObject.Find("Ch19").GetComponent<Animator>().SetInteger("EstChallen", 1);
        GameObject.Find("Ch24").GetComponent<Animator>().SetInteger("EstChallen", 1);
        GameObject.Find("Ch29").GetComponent<Animator>().SetInteger("EstChallen", 1);
        GameObject.Find("Ch34").GetComponent<Animator>().SetInteger("EstChallen", 1);
        GameObject.Find("Ch39").GetComponent<Animator>().SetInteger("EstChallen", 1);
        Invoke("Fliparla9", 0.1f);
    }
    /// <summary>
    /// Last group: tiles 5, 10, 15 … 40.
    /// </summary>
    void Fliparla9() {
        GameObject.Find("Ch5").GetComponent<Animator>().SetInteger("EstChallen", 0);
        GameObject.Find("Ch10").GetComponent<Animator>().SetInteger("EstChallen", 0);
        GameObject.Find("Ch15").GetComponent<Animator>().SetInteger("EstChallen", 0);
        GameObject.Find("Ch20").GetComponent<Animator>().SetInteger("EstChallen", 0);
        GameObject.Find("Ch25").GetComponent<Animator>().SetInteger("EstChallen", 0);
        GameObject.Find("Ch30").GetComponent<Animator>().SetInteger("EstChallen", 0);
        GameObject.Find("Ch35").GetComponent<Animator>().SetInteger("EstChallen", 0);
        GameObject.Find("Ch40").GetComponent<Animator>().SetInteger("EstChallen", 0);

        pillarColor(5, GameObject.Find("Ch5"), GameObject.Find("I5"), GameObject.Find("T5"));
        pillarColor(10, GameObject.Find("Ch10"), GameObject.Find("I10"), GameObject.Find("T10"));
        pillarColor(15, GameObject.Find("Ch15"), GameObject.Find("I15"), GameObject.Find("T15"));
        pillarColor(20, GameObject.Find("Ch20"), GameObject.Find("I20"), GameObject.Find("T20"));
        pillarColor(25, GameObject.Find("Ch25"), GameObject.Find("I25"), GameObject.Find("T25"));
        pillarColor(30, GameObject.Find("Ch30"), GameObject.Find("I30"), GameObject.Find("T30"));
        pillarColor(35, GameObject.Find("Ch35"), GameObject.Find("I35"), GameObject.Find("T35"));
        pillarColor(40, GameObject.Find("Ch40"), GameObject.Find("I40"), GameObject.Find("T40"));

        Invoke("Fliparla10", 0.1f);
    }

    /// <summary>
    /// Final step: sets EstChallen back to 1 on tiles 5 to 40 in steps of 5 and schedules nothing
    /// further.
    /// </summary>
    void Fliparla10() {
        GameObject.Find("Ch5").GetComponent<Animator>().SetInteger("EstChallen", 1);
        GameObject.Find("Ch10").GetComponent<Animator>().SetInteger("EstChallen", 1);
        GameObject.Find("Ch15").GetComponent<Animator>().SetInteger("EstChallen", 1);
        GameObject.Find("Ch20").GetComponent<Animator>().SetInteger("EstChallen", 1);
        GameObject.Find("Ch25").GetComponent<Animator>().SetInteger("EstChallen", 1);
        GameObject.Find("Ch30").GetComponent<Animator>().SetInteger("EstChallen", 1);
        GameObject.Find("Ch35").GetComponent<Animator>().SetInteger("EstChallen", 1);
        GameObject.Find("Ch40").GetComponent<Animator>().SetInteger("EstChallen", 1);
        // Reopens input for ChangeLevel and changeToScene; until this line runs, both keep
        // ignoring calls.
        siono = true;

    }

    /// <summary>
    /// Starts the selected puzzle.
    /// </summary>
    /// <param name="num">Number.</param>
    public void changeToScene(int num) {
        // num is the 1-based tile number, 1 to 40. A launch needs the cascade to be finished and
        // the tile not saved as "-1"; tapping a locked tile or tapping during the animation does
        // nothing.
        if (siono && !pantallas[modo - 1, num - 1].Equals("-1")) {
            // Modes n and n + 4 share a board size and colour index: 1/5 give tamanyo 5 and color
            // 0, 2/6 give 6 and 1, 3/7 give 7 and 2, and 4/8 give 8 and 3. numChallenge below maps
            // each tile of each set to one number, num - 1 + 120 + (modo - 1) * 40. For example,
            // modo 6 tile 3 gives 2 + 120 + 200 = 322, and the eight sets together span 120 to
            // 439.
            if (modo == 1 || modo == 5) {
                if (modo == 1) {
                    // codeChallen is the save key Awake reads for this tile, and nextChallen is
                    // the key of the tile after it. For modo 1 and num 3 they are "ce52" and
                    // "ce53".
                    EstadoJuego.estadoJuego.codeChallen = "ce5" + (num - 1);
                    EstadoJuego.estadoJuego.nextChallen = "ce5" + (num);
                    EstadoJuego.estadoJuego.lastChalenger = 1;
                }
                else {
                    EstadoJuego.estadoJuego.codeChallen = "ch5" + (num - 1);
                    EstadoJuego.estadoJuego.nextChallen = "ch5" + (num);
                    EstadoJuego.estadoJuego.lastChalenger = 5;
                }
                EstadoJuego.estadoJuego.color = 0;
                EstadoJuego.estadoJuego.tamanyo = 5;
            }
            else if (modo == 2 || modo == 6) {
                if (modo == 2) {
                    EstadoJuego.estadoJuego.codeChallen = "ce6" + (num - 1);
                    EstadoJuego.estadoJuego.nextChallen = "ce6" + (num);
                    EstadoJuego.estadoJuego.lastChalenger = 2;
                }
                else {
                    EstadoJuego.estadoJuego.codeChallen = "ch6" + (num - 1);
                    EstadoJuego.estadoJuego.nextChallen = "ch6" + (num);
                    EstadoJuego.estadoJuego.lastChalenger = 6;
                }
                EstadoJuego.estadoJuego.color = 1;
                EstadoJuego.estadoJuego.tamanyo = 6;
            }
            else if (modo == 3 || modo == 7) {
                if (modo == 3) {
                    EstadoJuego.estadoJuego.codeChallen = "ce7" + (num - 1);
                    EstadoJuego.estadoJuego.nextChallen = "ce7" + (num);
                    EstadoJuego.estadoJuego.lastChalenger = 3;
                }
                else {
                    EstadoJuego.estadoJuego.codeChallen = "ch7" + (num - 1);
                    EstadoJuego.estadoJuego.nextChallen = "ch7" + (num);
                    EstadoJuego.estadoJuego.lastChalenger = 7;
                }
                EstadoJuego.estadoJuego.color = 2;
                EstadoJuego.estadoJuego.tamanyo = 7;
            }
            else if (modo == 4 || modo == 8) {
                if (modo == 4) {
                    EstadoJuego.estadoJuego.codeChallen = "ce8" + (num - 1);
                    EstadoJuego.estadoJuego.nextChallen = "ce8" + (num);
                    EstadoJuego.estadoJuego.lastChalenger = 4;
                }
                else {
                    EstadoJuego.estadoJuego.codeChallen = "ch8" + (num - 1);
                    EstadoJuego.estadoJuego.nextChallen = "ch8" + (num);
                    EstadoJuego.estadoJuego.lastChalenger = 8;
                }
                EstadoJuego.estadoJuego.color = 3;
                EstadoJuego.estadoJuego.tamanyo = 8;
            }

            //Pasamos a la siguiente pantalla.
            EstadoJuego.estadoJuego.numChallenge = num - 1 + 120 + ((modo - 1) * 40);

            //Indicamos en modo retos.
            EstadoJuego.estadoJuego.modoJuego = 1;

            // Destroying Musica stops this screen's track before the game scene loads.
            Destroy(GameObject.Find("Musica"));
            if (PlayerPrefs.GetInt("REMOVE_ADS", 0) == 0) {
                admob.ShowInterstitial();
            }
            // The current scene is replaced, so anything the game scene needs from here must
            // already be in EstadoJuego, as written above.
            Application.LoadLevel("GameScene");
        }
    }

    /// <summary>
    /// Restyles tile x (1 to 40) of the current set. g is the tile, and i and t are two overlays,
    /// only one of which is given a size at a time. The state comes from pantallas as loaded in
    /// Awake.
    /// </summary>
    void pillarColor(int x, GameObject g, GameObject i, GameObject t) {
        string estado = pantallas[modo - 1, x - 1];

        // A tile that can be opened collapses i to zero size and shows t at 87.4 by 87.4; a "-1"
        // tile does the opposite.
        if (!estado.Equals("-1")) {
            i.GetComponent<RectTransform>().sizeDelta = new Vector2(0.0f, 0.0f);
            t.GetComponent<RectTransform>().sizeDelta = new Vector2(87.4f, 87.4f);
        }
        else {
            i.GetComponent<RectTransform>().sizeDelta = new Vector2(87.4f, 87.4f);
            t.GetComponent<RectTransform>().sizeDelta = new Vector2(0.0f, 0.0f);
        }
        
        // Each modo has a darker colour for state "-2" and a lighter one for every other state,
        // locked tiles included. Modes n and n + 4 share the darker colour but differ in the other
        // one; for example, modo 1 uses (0.23, 0.84, 0.58) and modo 5 uses (0.0, 0.64, 0.41).
        switch (modo) {
            case 1:
                if (estado.Equals("-2")) {
                    g.GetComponent<Image>().color = new Color(0.0f, 0.4f, 0.32f);
                }
                else {
                    g.GetComponent<Image>().color = new Color(0.23f, 0.84f, 0.58f);
                }
                break;
            case 2:
                if (estado.Equals("-2")) {
                    g.GetComponent<Image>().color = new Color(0.0f, 0.33f, 0.62f);
                }
                else {
                    g.GetComponent<Image>().color = new Color(0.23f, 0.79f, 0.92f);
                }
                break;
            case 3:
                if (estado.Equals("-2")) {
                    g.GetComponent<Image>().color = new Color(0.63f, 0.14f, 0.58f);
                }
                else {
                    g.GetComponent<Image>().color = new Color(1.0f, 0.55f, 0.76f);
                }
                break;
            case 4:
                if (estado.Equals("-2")) {
                    g.GetComponent<Image>().color = new Color(0.76f, 0.17f, 0.0f);
                }
                else {
                    g.GetComponent<Image>().color = new Color(1.0f, 0.71f, 0.0f);
                }
                break;
            case 5:
                if (estado.Equals("-2")) {
                    g.GetComponent<Image>().color = new Color(0.0f, 0.4f, 0.32f);
                }
                else {
                    g.GetComponent<Image>().color = new Color(0.0f, 0.64f, 0.41f);
                }
                break;
            case 6:
                if (estado.Equals("-2")) {
                    g.GetComponent<Image>().color = new Color(0.0f, 0.33f, 0.62f);
                }
                else {
                    g.GetComponent<Image>().color = new Color(0.0f, 0.56f, 0.76f);
                }
                break;
            case 7:
                if (estado.Equals("-2")) {
                    g.GetComponent<Image>().color = new Color(0.63f, 0.14f, 0.58f);
                }
                else {
                    g.GetComponent<Image>().color = new Color(0.9f, 0.32f, 0.62f);
                }
                break;
            case 8:
                if (estado.Equals("-2")) {
                    g.GetComponent<Image>().color = new Color(0.76f, 0.17f, 0.0f);
                }
                else {
                    g.GetComponent<Image>().color = new Color(1.0f, 0.36f, 0.0f);
                }
                break;

        }

        
    }
}
