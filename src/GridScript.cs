/*
 * Runs one puzzle board in three modes chosen by EstadoJuego.modoJuego: 0 plays a numbered level,
 * 1 a challenge, and 2 a timed mode where Fade changes the board every few seconds. Each start
 * path builds a Partida, then crearTablero sizes cells from the camera, CreateGrid spawns the
 * three piece buttons and the cell grid, and inicializarPartida stores the starting copy and the
 * undo history. Taps on cells and buttons come back through onCasillaPulsada and onFichaPulsada.
 * Moves go to Partida, and pintarTablero copies its matrix onto the CasillaScript cells. Hint mode
 * replays a stored code list, letting only the lit cell or button take a tap.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class GridScript : MonoBehaviour
{
    public AudioClip audioFail;
    public AudioClip audioWin;
    public AudioClip audioLose;
    public AudioClip audioStartVerde;
    public AudioClip audioStartAzul;
    public AudioClip audioStartRosa;
    public AudioClip audioStartRojo;
    public AudioClip audioEliminarVerde;
    public AudioClip audioEliminarAzul;
    public AudioClip audioEliminarRosa;
    public AudioClip audioEliminarRojo;
    /// <summary>
    /// Clear sound for the chosen colour, picked in crearTablero and played after each accepted
    /// move.
    /// </summary>
    private AudioClip eliminar;
    private AudioClip inicio;

    public GameObject cameraWin;
    public GameObject cameraPista;

    public TextMesh pos;
    public int tamanyoTablero = 5;
    /// <summary>
    /// Cell prefab for the chosen colour; crearTablero rescales it to the cell width before
    /// CreateGrid copies it.
    /// </summary>
    private GameObject cell;
    public GameObject cellVerde;
    public GameObject cellAzul;
    public GameObject cellRosa;
    public GameObject cellRojo;
    public GameObject botonReset;
    public GameObject botonUndo;
    public GameObject botonPista;

    public GameObject puntos;

    public GameObject pistaRec;

    private GameObject ficha;
    public GameObject fichasVerdes;
    public GameObject fichasAzules;
    public GameObject fichasRosa;
    public GameObject fichasRojas;

    public GameObject casillaPista;

    private float tableroAlto;
    private float tableroAncho;
    private float anchoCasilla;

    /// <summary>
    /// Cell objects indexed [row, column], with row 0 at the top of the screen, so pintarTablero
    /// can copy Partida's matrix index for index.
    /// </summary>
    private GameObject[,] tablero;
    /// <summary>
    /// The three piece buttons, left to right; the index matches FichaScript.num and the x passed
    /// to onFichaPulsada.
    /// </summary>
    private GameObject[] fichas;

    /// <summary>
    /// Hint markers laid over the board in the same layout as tablero; built only when hint mode
    /// starts.
    /// </summary>
    private GameObject[,] pistas;
    private  GameObject[] pistasFichas;
    /// <summary>
    /// Hint codes from column 7 of the level row; contadorPistas is the index of the next code to
    /// light.
    /// </summary>
    private List<int> arrayPistas;
    private int contadorPistas;

    private Camera cam;

    /// <summary>
    /// Undo history for modes 0 and 1: slot posLista holds the state after the last accepted move
    /// or undo, and inicializarPartida gives it 50 slots.
    /// </summary>
    private Partida[] listaJugadas;
    private Partida partida;
    /// <summary>
    /// Piece type placed by a cell tap, taken from getFig1, getFig2 or getFig3 of the current
    /// Partida.
    /// </summary>
    private int figact;
    /// <summary>
    /// The board as it was when the attempt was set up; reset and hint mode start again from it.
    /// </summary>
    private Partida clonPartida;
    private int id;
    /// <summary>
    /// Selection flags read by pintarBotonesFiguras, which checks b1, then b2, then b3 and
    /// highlights the first one set.
    /// </summary>
    private bool b1;
    private bool b2;
    private bool b3;
    private int posLista;
    protected int contUndo;
    private int numPiezas;
    private int dificultad;
    /// <summary>
    /// Time.time in whole seconds when the current attempt began; a win subtracts it to get the
    /// time saved in PlayerPrefs.
    /// </summary>
    private int tiempoInicial;
    private int modoJuego;

    private bool pistaPulsada;
    /// <summary>
    /// Record of the taps in this attempt: a button index or a row-and-column code, each after a
    /// comma, in the same form as the hint codes.
    /// </summary>
    private string pista;
    private string saux;

    //Counter
    private int points;
    private int lastPoints;
    int timeLoop;
    private bool finalPartida;
    int combo;
    int figCombo;
    int contOleadas;
    int pi1, pi2, pi3;
    bool metePieza;
    bool estadoCombo;

    //Counter S

    private int puntosSurvival;
    int survivalCont;

    /// <summary>
    /// Accepted moves in the current attempt; compared with the level's total piece count to award
    /// stars.
    /// </summary>
    private int contMovs;

    void Start()
    {
        // Stores the current level as the map position before any mode setup. A modoJuego other
        // than 0, 1 or 2 builds no board.
        EstadoJuego.estadoJuego.posMap = EstadoJuego.estadoJuego.numPantalla;

        modoJuego = EstadoJuego.estadoJuego.modoJuego;
        switch (modoJuego)
        {
            case 0:
                inicializarModoNormal();
                break;
            case 1:
                inicializarModoCustom();
                break;
            case 2:
                inicializarModoTime();
                break;
        }

        pista = string.Empty;
    }


    /// <summary>
    /// Timed mode hides reset, undo and hint, shows the score, and plays on a 7 by 7 board. The
    /// three piece types come from the PlayerPrefs keys Pieza1 to Pieza3, read as -1 when unset,
    /// and are handed to setPieza.
    /// </summary>
    private void inicializarModoTime()
    {
        botonReset.SetActive(false);
        botonUndo.SetActive(false);
        botonPista.SetActive(false);
        puntos.SetActive(true);
        puntosSurvival = 0;


        tamanyoTablero = 7;
        partida = new Partida(tamanyoTablero, 3, 1);
        int p1 = PlayerPrefs.GetInt("Pieza1", -1);
        int p2 = PlayerPrefs.GetInt("Pieza2", -1);
        int p3 = PlayerPrefs.GetInt("Pieza3", -1);
        partida.setPieza(p1,p2,p3);


        points = 0;
        lastPoints = 0;
        combo = 0;
        contOleadas = 0;

        finalPartida = false;
        crearTablero();

    }

    /// <summary>
    /// Coroutine for mode 2, started by CreateGrid. It waits intervalo seconds, then calls
    /// fliparPartida(4) and repaints; a true result means the game is over. Every 30 seconds the
    /// wait shrinks by 0.25, so from 5 it drops to 4.75 after the first half minute and to 4 after
    /// four such steps. The loop runs until the object is destroyed by the scene load in FinalTA.
    /// </summary>
    private IEnumerator Fade()
    {
        bool siono = true;
        float time30 = Time.time;
        float intervalo = 5f;

        while (siono)
        {
            if (Time.time - time30 >= 30f)
            {
                time30 = Time.time;
                intervalo -= 0.25f;
            }

            yield return new WaitForSeconds(intervalo);
            contOleadas++;

            bool fin = partida.fliparPartida(4);
            pintarTablero();

            if (fin)
            {
                GetComponent<AudioSource>().clip = audioLose;
                GetComponent<AudioSource>().Play();

                // As on the move path, the record is kept only when it is beaten.
                if (PlayerPrefs.GetInt("RecordTA", 0) < points)
                {
                    PlayerPrefs.SetInt("RecordTA", points);
                }

                // The delay lets the lose sound play before FinalTA loads TimeAttackShop.
                Invoke("FinalTA", 1.5f);
            }
        }
    }

  

    void FinalTA()
    {
        Application.LoadLevel("TimeAttackShop");
    }

    /// <summary>
    /// Reads the row for level numPantalla, counted from 1, from EstadoJuego.partidas. Column 0
    /// holds the cells as single-digit numbers separated by commas, so a 5 by 5 board is 25 digits
    /// and 24 commas, 49 characters; 49 / 2 + 1 = 25, whose square root gives size 5. Columns 1, 3
    /// and 5 are piece types, and 2, 4 and 6 their counts.
    /// </summary>
    private void inicializarModoNormal()
    {        
        string msplit = EstadoJuego.estadoJuego.partidas[EstadoJuego.estadoJuego.numPantalla - 1, 0];
        tamanyoTablero = (int)System.Math.Sqrt(msplit.Length / 2 + 1);

        int[,] matriz = new int[tamanyoTablero, tamanyoTablero];
        var posI = 0;
        var posJ = 0;
        var fila = msplit.Split(',');
        foreach (var num in fila)
        {
            // Fills row by row: posJ runs across a row and wraps to the next row when it reaches
            // tamanyoTablero.
            matriz[posI, posJ] = int.Parse(num);
            posJ++;
            if (posJ == tamanyoTablero)
            {
                posJ = 0;
                posI++;
            }
        }

        var tipo1 = int.Parse(EstadoJuego.estadoJuego.partidas[EstadoJuego.estadoJuego.numPantalla - 1, 1]);
        var tipo2 = int.Parse(EstadoJuego.estadoJuego.partidas[EstadoJuego.estadoJuego.numPantalla - 1, 3]);
        var tipo3 = int.Parse(EstadoJuego.estadoJuego.partidas[EstadoJuego.estadoJuego.numPantalla - 1, 5]);

        // Counts indexed by piece type, so the types must lie in 0..14. Types not in the level
        // keep count 0. If two columns name the same type, the later count replaces the earlier.
        int[] figExCant = new int[15];
        figExCant[tipo1] = int.Parse(EstadoJuego.estadoJuego.partidas[EstadoJuego.estadoJuego.numPantalla - 1, 2]);
        figExCant[tipo2] = int.Parse(EstadoJuego.estadoJuego.partidas[EstadoJuego.estadoJuego.numPantalla - 1, 4]);
        figExCant[tipo3] = int.Parse(EstadoJuego.estadoJuego.partidas[EstadoJuego.estadoJuego.numPantalla - 1, 6]);

        partida = new Partida(tamanyoTablero, tipo1, tipo2, tipo3, matriz, figExCant);
        
        crearTablero();
       
    }

    /// <summary>
    /// Must run after partida exists. The visible height of the orthographic camera is twice its
    /// size, and the width follows the aspect. The board leaves 0.5 units of margin, so with height
    /// 10 and aspect 0.5625 the width is 5.625, and each of 5 cells is (5.625 - 0.5) / 5 = 1.025
    /// units.
    /// </summary>
    private void crearTablero()
    {
        tablero = new GameObject[tamanyoTablero, tamanyoTablero];

        cam = Camera.main;
        tableroAlto = 2f * cam.orthographicSize;
        tableroAncho = tableroAlto * cam.aspect;

        anchoCasilla = (tableroAncho - 0.5f)/ tamanyoTablero;

        figact = partida.getFig1();
        clonPartida = new Partida(partida);
        
        fichas = new GameObject[3];
        int c = EstadoJuego.estadoJuego.color;
        // Colours 0, 1 and 2 pick the Verde, Azul and Rosa sets; any other value uses the Rojo
        // set.
        switch (c)
        {
            case 0:
                cell = cellVerde;
                ficha = fichasVerdes;
                eliminar = audioEliminarVerde;
                break;
            case 1:
                cell = cellAzul;
                ficha = fichasAzules;
                eliminar = audioEliminarAzul;
                break;
            case 2:
                cell = cellRosa;
                ficha = fichasRosa;
                eliminar = audioEliminarRosa;
                break;
            default:
                cell = cellRojo;
                ficha = fichasRojas;
                eliminar = audioEliminarRojo;
                break;
        }

        // Scales the prefab itself, so every cell instantiated afterwards has the cell width.
        cell.transform.localScale = new Vector3(anchoCasilla, anchoCasilla, transform.localScale.z);

        // CreateGrid must come first: inicializarPartida reads fichas, and pintarTablero writes
        // into tablero.
        CreateGrid();
        inicializarPartida();
    }
    /// <summary>
    /// Same parsing as inicializarModoNormal, but the row comes from numChallenge, which is raised
    /// first: with numChallenge 3 it becomes 4 and row index 3 is read. The size taken from
    /// EstadoJuego.tamanyo is replaced by the one worked out from the string.
    /// </summary>
    private void inicializarModoCustom()
    {
        tamanyoTablero = EstadoJuego.estadoJuego.tamanyo;
        EstadoJuego.estadoJuego.numChallenge++;
        string msplit = EstadoJuego.estadoJuego.partidas[EstadoJuego.estadoJuego.numChallenge - 1, 0];
        tamanyoTablero = (int)System.Math.Sqrt(msplit.Length / 2 + 1);

        int[,] matriz = new int[tamanyoTablero, tamanyoTablero];
        var posI = 0;
        var posJ = 0;
        var fila = msplit.Split(',');
        foreach (var num in fila)
        {
            matriz[posI, posJ] = int.Parse(num);
            posJ++;
            if (posJ == tamanyoTablero)
            {
                posJ = 0;
                posI++;
            }
        }

        var tipo1 = int.Parse(EstadoJuego.estadoJuego.partidas[EstadoJuego.estadoJuego.numChallenge - 1, 1]);
        var tipo2 = int.Parse(EstadoJuego.estadoJuego.partidas[EstadoJuego.estadoJuego.numChallenge - 1, 3]);
        var tipo3 = int.Parse(EstadoJuego.estadoJuego.partidas[EstadoJuego.estadoJuego.numChallenge - 1, 5]);

        int[] figExCant = new int[15];
        figExCant[tipo1] = int.Parse(EstadoJuego.estadoJuego.partidas[EstadoJuego.estadoJuego.numChallenge - 1, 2]);
        figExCant[tipo2] = int.Parse(EstadoJuego.estadoJuego.partidas[EstadoJuego.estadoJuego.numChallenge - 1, 4]);
        figExCant[tipo3] = int.Parse(EstadoJuego.estadoJuego.partidas[EstadoJuego.estadoJuego.numChallenge - 1, 6]);

        partida = new Partida(tamanyoTablero, tipo1, tipo2, tipo3, matriz, figExCant);

        crearTablero();

    }

    /// <summary>
    /// Buttons sit 1.04 units above the bottom edge at x -1.81, 0 and 1.81. Cells are placed with i
    /// as the screen column and j counting up from the bottom, but stored at row tamanyoTablero - j
    /// - 1, so the lowest cells on screen form the last matrix row. Each CasillaScript gets the
    /// same indices it is stored under.
    /// </summary>
    private void CreateGrid()
    {
        fichas[0] = Instantiate(ficha, new Vector2(-1.81f, tableroAlto/-2f + 1.04f), Quaternion.identity);
        FichaScript fs = fichas[0].GetComponent<FichaScript>();
        fs.num = 0;
        fichas[1] = Instantiate(ficha, new Vector2( 0f, tableroAlto/-2f + 1.04f), Quaternion.identity);
        fs = fichas[1].GetComponent<FichaScript>();
        fs.num = 1;

        fichas[2] = Instantiate(ficha, new Vector2( 1.81f, tableroAlto/-2f + 1.04f), Quaternion.identity);
        fs = fichas[2].GetComponent<FichaScript>();
        fs.num = 2;

        for (int i = 0; i < tamanyoTablero; i++)
            {
            for (int j = 0; j < tamanyoTablero; j++)
            {
                tablero[tamanyoTablero - j - 1, i] = Instantiate(cell, new Vector2((i * anchoCasilla - tableroAncho / 2) + anchoCasilla / 2 + 0.25f, j * anchoCasilla + anchoCasilla + 0.33f - tableroAncho / 2), Quaternion.identity);
                CasillaScript cs = tablero[tamanyoTablero - j - 1, i].GetComponent<CasillaScript>();
                cs.i = tamanyoTablero - j - 1;
                cs.j = i;
            }
            }
        // Timed mode starts its board changes only once the grid exists, since Fade repaints it.
        if (modoJuego == 2)
        {
            StartCoroutine("Fade");
        }

    }

    /// <summary>
    /// While hint mode is on, only the cell whose marker is lit (estado 1) accepts a tap, and
    /// accepting it moves on to the next hint; other taps are ignored. Mode 2 never enters hint
    /// mode.
    /// </summary>
    public void onCasillaPulsada(int i, int j)
    {
        if (modoJuego == 2)
        {
            moverLaPieza(i, j);
        }
        else if (modoJuego == 0 || modoJuego == 1)
        {
            if (!pistaPulsada)
            {
                moverLaPieza(i, j);
            }
            else if (pistas[i, j].GetComponent<Pista>().estado == 1)
            {
                moverLaPieza(i, j);
                nextPista();
            }
        }
    }

    public void moverLaPieza(int i, int j)
    {
        // Row and column are stored counted from 1 and joined, so cell [1,2] adds ",23".
        pista += "," + (i + 1) + (j + 1);
        if (modoJuego == 2)
        {
            // In mode 2 a move either scores or plays the fail sound; no undo history is kept.
            if(partida.moverPieza(figact, i, j))
            {

                GetComponent<AudioSource>().clip = eliminar;
                GetComponent<AudioSource>().Play();

                int puntosPartida = 10;

                points += puntosPartida;

                puntos.GetComponent<TextMesh>().text = points.ToString();

                if (!finalPartida)
                {
                    // A false result from buscarFallo ends the game as a loss, and the record is
                    // saved only when beaten.
                    if (!partida.buscarFallo())
                    {

                        GetComponent<AudioSource>().clip = audioLose;
                        GetComponent<AudioSource>().Play();

                        if (PlayerPrefs.GetInt("RecordTA", 0)< points)
                        {
                            PlayerPrefs.SetInt("RecordTA", points);
                        }
                        Invoke("FinalTA", 1.5f);
                    }
                    else
                    {
                        if (contOleadas >= 5)
                        {
                            contOleadas = 0;

                            timeLoop -= 100;
                        }
                    }


                }
                else
                {
                    if (partida.buscarFinal())
                    {
                    }
                }

                pintarTablero();
            }
            else
            {
                GetComponent<AudioSource>().clip = audioFail;
                GetComponent<AudioSource>().Play();
            }

        }
        else
        {

            // Modes 0 and 1 judge the move by comparing with the last saved state: if nothing
            // changed, it counts as a failed tap.
            partida.moverPieza(figact, i, j);
            if (partida.distinta(listaJugadas[posLista]))
            {
                GetComponent<AudioSource>().clip = eliminar;
                GetComponent<AudioSource>().Play();
                contMovs++;

                // After an undo, this push overwrites the slot past the restored state, dropping
                // the undone branch.
                listaJugadas[posLista + 1] = new Partida(partida);
                posLista++;

                pintarTablero();

                // A win means every cell of the matrix is 0.
                var matriz = partida.getMatriz();
                bool win = true;
                for(int ii = 0; ii < partida.getTamanyo(); ii++)
                {
                    for (int jj = 0; jj < partida.getTamanyo(); jj++)
                    {
                        if (matriz[ii, jj] != 0)
                        {
                            win = false;
                        }
                    }
                }

                if (win) {
                    if (modoJuego == 0)
                    {
                        // The level number is the key stem: "m" + level holds the best move count,
                        // "t" + level the best time, and the bare number the stars.
                        var estrellas = EstadoJuego.estadoJuego.numPantalla;
                        // A missing key reads as 6000, so a first win stores its count.
                        if (contMovs < PlayerPrefs.GetInt("m" + estrellas, 6000))
                        {
                            PlayerPrefs.SetInt("m" + estrellas, contMovs);
                        }

                        int pTiempo = (int)Time.time - tiempoInicial;
                        // Times of 999 seconds or more are never saved.
                        if (pTiempo < PlayerPrefs.GetInt("t" + estrellas, 6000) && pTiempo < 999)
                        {
                            PlayerPrefs.SetInt("t" + estrellas, pTiempo);
                        }

                        // Sum of the level's three piece counts from columns 2, 4 and 6.
                        var totalMovimientos =
                        int.Parse(EstadoJuego.estadoJuego.partidas[EstadoJuego.estadoJuego.numPantalla - 1, 2]) +
                        int.Parse(EstadoJuego.estadoJuego.partidas[EstadoJuego.estadoJuego.numPantalla - 1,4]) +
                        int.Parse(EstadoJuego.estadoJuego.partidas[EstadoJuego.estadoJuego.numPantalla - 1,6]);

                        // Using exactly that many moves gives 4 stars when the time is under two
                        // seconds per move, and otherwise at least 3; any other move count gives
                        // at least 2. With counts 2, 3 and 1, totalling 6, a win in 6 moves and 10
                        // seconds gives 4, because 10 < 12. Lower ratings never replace higher
                        // ones.
                        if (contMovs == (totalMovimientos))
                        {
                            if (pTiempo < totalMovimientos * 2)
                            {
                                PlayerPrefs.SetInt(estrellas.ToString(), 4);
                            }
                            else if (PlayerPrefs.GetInt(estrellas.ToString(), 1) < 3)
                            {
                                PlayerPrefs.SetInt(estrellas.ToString(), 3);
                            }
                        }
                        else
                            if (PlayerPrefs.GetInt(estrellas.ToString(), 1) < 2)
                        {
                            PlayerPrefs.SetInt(estrellas.ToString(), 2);
                        }
                        // Opens the next level by setting its key to 1 when it reads 0, up to
                        // level 120; a key already above 0 keeps its star count.
                        if (EstadoJuego.estadoJuego.numPantalla < 120)
                        {
                            if (PlayerPrefs.GetInt((estrellas+1).ToString(), 0)==0)
                            {
                                PlayerPrefs.SetInt((estrellas + 1).ToString(), 1);
                            }
                        }
                        // Winning level 29, 59 or 89 sets Mundo to 2, 3 or 4.
                        if (EstadoJuego.estadoJuego.numPantalla == 29)
                        {
                            PlayerPrefs.SetInt("Mundo", 2);
                        }
                        else if (EstadoJuego.estadoJuego.numPantalla == 59)
                        {
                            PlayerPrefs.SetInt("Mundo", 3);
                        }
                        else if (EstadoJuego.estadoJuego.numPantalla == 89)
                        {
                            PlayerPrefs.SetInt("Mundo", 4);
                        }
                        // The delay lets the clear sound start before the win view appears.
                        Invoke("ActivarWin", 0.5f);
                    }
                    else if(modoJuego == 1)
                    {
                        int pTiempo = (int)Time.time - tiempoInicial;
                        // The best time is kept as a string under the same key; "-2", "--" or no
                        // key hold no time, so any time beats them.
                        int mejorTiempo;
                        if (!int.TryParse(PlayerPrefs.GetString(EstadoJuego.estadoJuego.codeChallen, "-2"), out mejorTiempo) || mejorTiempo < 0)
                        {
                            mejorTiempo = 1000;
                        }
                        // A faster time is written as a number when under 999; while hint mode is
                        // on, "--" is written instead.
                        if (pTiempo < mejorTiempo)
                        {
                            if (pistaPulsada)
                            {
                                PlayerPrefs.SetString(EstadoJuego.estadoJuego.codeChallen, "--");
                            } else
                            if (pTiempo < 999)
                            {
                                PlayerPrefs.SetString(EstadoJuego.estadoJuego.codeChallen, pTiempo.ToString());
                            }
                        }
                        // Opens the next challenge ("-2") if it has no entry yet ("-1"); an entry
                        // holding a time is left alone. The challenge scene then loads at once,
                        // with no win view.
                        if (PlayerPrefs.GetString(EstadoJuego.estadoJuego.nextChallen, "-1").Equals("-1"))
                        {
                            PlayerPrefs.SetString(EstadoJuego.estadoJuego.nextChallen,"-2");
                        }
                        Application.LoadLevel("ChallengeScene");
                    }
                }
            }
            else
            {
                GetComponent<AudioSource>().clip = audioFail;
                GetComponent<AudioSource>().Play();
            }
        }
    }

    /// <summary>
    /// Called through Invoke after a level win; the win camera is refreshed before it is switched
    /// on.
    /// </summary>
    private void ActivarWin() {
        GetComponent<AudioSource>().clip = audioWin;
        GetComponent<AudioSource>().Play();
        cameraWin.GetComponent<CameraWinScript>().actualizar();
        cameraWin.SetActive(true);
    }

    /// <summary>
    /// Same hint gate as onCasillaPulsada, applied to the piece buttons through pistasFichas.
    /// </summary>
    public void onFichaPulsada(int x) {
        if (modoJuego == 2)
        {
            cambiarFicha(x);
        }
        else if (modoJuego == 0 || modoJuego == 1)
        {
            if (!pistaPulsada)
            {
                cambiarFicha(x);
            }
            else if (pistasFichas[x].GetComponent<Pista>().estado == 1)
            {
                cambiarFicha(x);
                nextPista();
            }
        }
    }

    /// <summary>
    /// Records the button index in pista, sets the selection flags, and makes that button's piece
    /// type the one cell taps place. An index outside 0..2 is recorded but changes nothing else.
    /// </summary>
    public void cambiarFicha(int x)
    {
        pista += "," + x;
        switch (x)
            {
                case 0:
                    b1 = true;
                    b3 = false;
                    b3 = false;
                    figact = partida.getFig1();
                    pintarBotonesFiguras();
                    break;
                case 1:
                    b1 = false;
                    b2 = true;
                    b3 = false;
                    figact = partida.getFig2();
                    pintarBotonesFiguras();
                    break;
                case 2:
                    b1 = false;
                    b2 = false;
                    b3 = true;
                    figact = partida.getFig3();
                    pintarBotonesFiguras();
                    break;
            }

    }

    /// <summary>
    /// Starts hint mode from the level's starting state, since onResetPulsado first restores
    /// clonPartida and clears the history. The marker prefab is scaled to the cell width for the
    /// board overlay, then to 1.5 for the three button markers, which reuse the button positions.
    /// The comma-separated codes are parsed and the first is lit; reset, undo, hint and the hint
    /// prompt are hidden.
    /// </summary>
    public void onPistaPulsada()
    {
        onResetPulsado();
        pistaPulsada = true;
        casillaPista.transform.localScale = new Vector3(anchoCasilla, anchoCasilla, transform.localScale.z);
        pistas = new GameObject[tamanyoTablero, tamanyoTablero];
        for (int i = 0; i < tamanyoTablero; i++)
        {
            for (int j = 0; j < tamanyoTablero; j++)
            {
                pistas[tamanyoTablero - j - 1, i] = Instantiate(casillaPista, new Vector2((i * anchoCasilla - tableroAncho / 2) + anchoCasilla / 2 + 0.25f, j * anchoCasilla + anchoCasilla + 0.33f - tableroAncho / 2), Quaternion.identity);
                Pista p = pistas[tamanyoTablero - j - 1, i].GetComponent<Pista>();
                p.estado = 0;
            }
        }

        casillaPista.transform.localScale = new Vector3(1.5f, 1.5f, transform.localScale.z);
        pistasFichas = new GameObject[3];
        pistasFichas[0] = Instantiate(casillaPista, new Vector2(-1.81f, tableroAlto / -2f + 1.04f), Quaternion.identity);
        Pista pf = pistasFichas[0].GetComponent<Pista>();
        pf.estado = 0;
        pistasFichas[1] = Instantiate(casillaPista, new Vector2(0f, tableroAlto / -2f + 1.04f), Quaternion.identity);
        pf = pistasFichas[1].GetComponent<Pista>();
        pf.estado = 0;
        pistasFichas[2] = Instantiate(casillaPista, new Vector2(1.81f, tableroAlto / -2f + 1.04f), Quaternion.identity);
        pf = pistasFichas[2].GetComponent<Pista>();
        pf.estado = 0;

        var msplit = string.Empty;
        // Same row choice as the start path: numPantalla for mode 0 and numChallenge otherwise.
        if (EstadoJuego.estadoJuego.modoJuego == 0)
        {
            msplit = EstadoJuego.estadoJuego.partidas[EstadoJuego.estadoJuego.numPantalla - 1, 7] ;
        }
        else
        {
            msplit = EstadoJuego.estadoJuego.partidas[EstadoJuego.estadoJuego.numChallenge - 1, 7] ;
        }

        arrayPistas = new List<int>();
        var fila = msplit.Split(',');
        foreach (var num in fila)
        {
            arrayPistas.Add(int.Parse(num));
        }
        contadorPistas = 0;
        nextPista();
        botonPista.SetActive(false);
        botonReset.SetActive(false);
        botonUndo.SetActive(false);
        pistaRec.SetActive(false);
    }

    /// <summary>
    /// A hint code below 10 points to piece button 0..2. Any other code is row and column counted
    /// from 1, so 23 means pistas[1,2]. The previous marker is switched off before the next one is
    /// lit. After the last code the hint mode ends, so the board takes taps again.
    /// </summary>
    public void nextPista()
    {
        if (contadorPistas != 0)
        {
            var last = arrayPistas[contadorPistas - 1];
            if(last < 10)
            {
                pistasFichas[last].GetComponent<Pista>().setEstado(0);
            } else
            {
                pistas[last / 10 - 1, last % 10 - 1].GetComponent<Pista>().setEstado(0);
            }           
        }

        if (contadorPistas == arrayPistas.Count)
        {
            pistaPulsada = false;
            return;
        }

        var next = arrayPistas[contadorPistas];
        if (next < 10)
        {
            pistasFichas[next].GetComponent<Pista>().setEstado(1);
        }
        else
        {
            pistas[next / 10 - 1, next % 10 - 1].GetComponent<Pista>().setEstado(1);
        }
        
        // Counts the codes lit so far; once it equals Count, the next call ends hint mode.
        contadorPistas++;

    }

    /// <summary>
    /// Undo for modes 0 and 1. With two or more saved moves it restores the state before the last
    /// one and reselects the first button. With one, it falls back to a full reset, which also
    /// clears pista and restarts the timer; with none it does nothing. contMovs still counts undone
    /// moves.
    /// </summary>
    public void onBackPulsado()
    {
        if (posLista > 1)
        {
            b1 = true;
            b2 = false;
            b3 = false;
            partida = new Partida(listaJugadas[posLista - 1]);
            posLista--;
            figact = partida.getFig1();
            pintarTablero();
        }
        else if (posLista == 1)
        {
            onResetPulsado();
        }
    }

    /// <summary>
    /// Restores the start state, then rebuilds the history, selection, button icons and timer
    /// through inicializarPartida.
    /// </summary>
    public void onResetPulsado()
    {
        pista = string.Empty;
        b1 = true;
        b2 = false;
        b3 = false;
        partida = new Partida(clonPartida);
        inicializarPartida();
    }

    /// <summary>
    /// Sets up a fresh attempt from partida: clonPartida is rebuilt from it, and slot 0 of a new
    /// 50-slot history holds the start. Button icons show piece type + 1, so type 0 shows as 1. The
    /// timer restarts only in modes 0 and 1, and contMovs goes back to 0.
    /// </summary>
    public void inicializarPartida()
    {

        figact = partida.getFig1();
        clonPartida = new Partida(partida);
        partida = new Partida(clonPartida);
        listaJugadas = new Partida[50];
        listaJugadas[0] = new Partida(partida);
        posLista = 0;
        b1 = true;
        b2 = false;
        b3 = false;
        listaJugadas[0] = new Partida(partida);
        posLista = 0;

        figact = partida.getFig1();
        pintarTablero();

        var f = fichas[0].GetComponent<FichaScript>();
        var selectedPiece = partida.getFig1() + 1;
        f.numPieza = selectedPiece;
        f.setPieza(selectedPiece);

        f = fichas[1].GetComponent<FichaScript>();
        selectedPiece = partida.getFig2() + 1;
        f.numPieza = selectedPiece;
        f.setPieza(selectedPiece);

        f = fichas[2].GetComponent<FichaScript>();
        selectedPiece = partida.getFig3() + 1;
        f.numPieza = selectedPiece;
        f.setPieza(selectedPiece);

        if (modoJuego == 1 || modoJuego == 0)
        {
            tiempoInicial = (int)Time.time;
        }
        contMovs = 0;
        // On level 1 of mode 0, the hint prompt shows while key "2" reads 0, that is, until a win
        // on level 1 opens level 2.
        if (EstadoJuego.estadoJuego.modoJuego == 0 && EstadoJuego.estadoJuego.numPantalla == 1 && PlayerPrefs.GetInt("2",0) == 0) {
            pistaRec.SetActive(true);
        }
    }

    /// <summary>
    /// Copies each matrix value into its cell through setEstado, then refreshes the buttons. Both
    /// loops use GetLength(0), so the matrix is treated as square.
    /// </summary>
    public void pintarTablero()
    {
        int[,] matriz = partida.getMatriz();
        for (int i = 0; i < matriz.GetLength(0); i++)
        {
            for (int j = 0; j < matriz.GetLength(0); j++)
            {
                CasillaScript cs = tablero[i, j].GetComponent<CasillaScript>();
                cs.setEstado(matriz[i, j]);
            }
        }

        pintarBotonesFiguras();
    }

    /// <summary>
    /// Clears all three highlights, highlights the first of b1, b2 and b3 that is set, and shows on
    /// each button the remaining count getCant gives for its piece type.
    /// </summary>
    public void pintarBotonesFiguras()
    {
        var fs = fichas[0].GetComponent<FichaScript>();
        fs.setSelected(false);

        var fs2 = fichas[1].GetComponent<FichaScript>();
        fs2.setSelected(false);

        var fs3 = fichas[2].GetComponent<FichaScript>();
        fs3.setSelected(false);

        if (b1)
        {
            fs.setSelected(true);
        }
        else if (b2)
        {
            fs2.setSelected(true);
        }
        else if (b3)
        {
            fs3.setSelected(true);
        }

        fs.setNumPieza(partida.getCant(partida.getFig1()));
        fs2.setNumPieza(partida.getCant(partida.getFig2()));
        fs3.setNumPieza(partida.getCant(partida.getFig3()));
    }

}
