/*
 * Generates and plays a stacking puzzle on a square grid of counters: placing one of 15 four-cell
 * piece types adds 1 to each covered cell (anyadirPieza), removing one subtracts 1 (moverPieza),
 * and piezas counts how many of each type remain to be removed. Games are built from three types
 * of different families by shuffling a list of pieces and stacking each on a random anchor that
 * jugadaPosible or jugadaPosible2 accepts. Those checks and buscarFinal test a move by applying it
 * to tablero and undoing it, pairing each moverPieza with a count increment so the state comes
 * back unchanged.
 */
using System;
using UnityEngine;

public class Partida {

    //0:Cuad1,1:Line1,2:Line2,3:Esq1,4:Lin1,5:Lin2,6:Esq2
    //7:Esq3,8:Esq4,9:Esq5,10:Esq6,11:Esq7,12:Esq8,13:Esq9,14:Esq10
    int[,] tablero;
    /// <summary>
    /// Remaining count for each of the 15 piece types. moverPieza refuses a type whose count is 0
    /// and lowers it by one on success, so every probe that removes and then re-adds a piece must
    /// also add the count back.
    /// </summary>
    int[] piezas;
    /// <summary>
    /// The three types in play. The generating constructor and setPieza fill these in ascending
    /// type index from the entries of piezas equal to 1, not in any order a caller passed.
    /// </summary>
    int pieza1;
    int pieza2;
    int pieza3;
    /// <summary>
    /// Side length of the square board; every loop and bounds check uses it rather than the
    /// dimensions of tablero itself.
    /// </summary>
    int tamanyo;
    /// <summary>
    /// Limit used only when difi is 1: reset to 90 before each piece is placed and lowered by
    /// jugadaPosible to the score of the last accepted anchor, so later anchors in the same scan
    /// must score no higher.
    /// </summary>
    int maxCont;

    /// <summary>
    /// Generates a random game of cant pieces on a tam by tam board. cant must be at least 3,
    /// because the three seeded pieces alone fill three slots of the cant-long list built below.
    /// difi 0 or 1 applies jugadaPosible's removability test; 2 or more applies only the height
    /// limit.
    /// </summary>
    public Partida(int tam, int cant, int difi) {
        piezas = new int[15];
        tablero = new int[tam, tam];
        tamanyo = tam;
        // frec marks which of six families are chosen: family 0 is type 0, family 1 types 1-2,
        // family 2 types 3-4, family 3 types 5-6, family 4 types 7-10 and family 5 types 11-14,
        // the same grouping buscarFamilia uses.
        int[] frec = new int[6];
        // The first family is drawn from all six.
        int random = UnityEngine.Random.Range(0, 6);
        frec[random] = 1;
        // Picks the random-th family not yet chosen by walking up to random and shifting past each
        // marked slot. Example: frec = [0,0,1,0,0,0] and random 2: i=0 and i=1 are free, i=2 is
        // marked so random becomes 3, i=3 is free and the loop stops, so family 3 is marked.
        // Range(0, 5) matches the five families still free.
        random = UnityEngine.Random.Range(0, 5);
        for(int i = 0; i <= random; i++) {
            if(frec[i] == 1)
                random = random + 1;
        }
        frec[random] = 1;
        // Same skip walk for the third family, drawn from the four still free, so the three chosen
        // families are distinct.
        random = UnityEngine.Random.Range(0, 4);
        for (int i = 0; i <= random; i++) {
            if (frec[i] == 1)
                random = random + 1;
        }
        frec[random] = 1;
        random = 1;
        // Each chosen family gets one type drawn at random from its range, so exactly three
        // entries of the fresh piezas become 1 and the rest stay 0.
        for(int i = 0; i < 6; i++) {
            if(frec[i] == 1) {
                if(i == 0) {
                    piezas[0]++;
                }
                else if(i == 1) {
                    // Family 1 holds types 1 and 2; the integer Range(0, 2) yields 0 or 1.
                    piezas[1 + UnityEngine.Random.Range(0, 2)]++;
                }
                else if(i == 2) {
                    piezas[3 + UnityEngine.Random.Range(0, 2)]++;
                }
                else if(i == 3) {
                    piezas[5 + UnityEngine.Random.Range(0, 2)]++;
                }
                else if(i == 4) {
                    // Family 4 spans four types, 7 to 10, hence Range(0, 4).
                    piezas[7 + UnityEngine.Random.Range(0, 4)]++;
                }
                else {
                    piezas[11 + UnityEngine.Random.Range(0, 4)]++;
                }
            }
        }
        random = 1;
        // Copies the three types with count 1 into pieza1..3 in ascending index order; random
        // tracks which field is filled next.
        for (int i = 0; i < 15; i++) {
            if (piezas[i] == 1) {
                if (random == 1) {
                    pieza1 = i;
                    random = 2;
                }
                else if(random == 2) {
                    pieza2 = i;
                    random = 3;
                }
                else if (random == 3) {
                    pieza3 = i;
                }
            }
        }
        // Spreads the remaining cant-3 pieces uniformly over the three types. Example: cant 10
        // adds 7 more, giving counts such as 3, 4 and 3 that sum to 10.
        for(int i = 0; i < cant - 3; i++) {
            int random2 = UnityEngine.Random.Range(0, 3);
            if (random2 == 0) {
                piezas[pieza1]++;
            }
            else if(random2 == 1) {
                piezas[pieza2]++;
            }
            else {
                piezas[pieza3]++;
            }
        }
        // Ensures the board starts empty before any piece is stacked.
        for (int i = 0; i < tablero.GetLength(0); i++) {
            for(int j = 0; j < tablero.GetLength(0); j++) {
                tablero[i, j] = 0;
            }
        }
        // Expands the counts into a list of cant type indices grouped by type. Example: two of
        // type 0 and one of type 4 give [0,0,4].
        int[] vectorPiezas = new int[cant];
        int cont = 0;
        for(int i = 0; i < 15; i++) {
            for(int j = 0; j < piezas[i]; j++) {
                vectorPiezas[cont] = i;
                cont++;
            }
        }
        // Shuffles the list by swapping each slot with a slot drawn from the whole array, so
        // pieces are stacked in random order; random briefly holds the value being swapped.
        for (int i = 0; i < vectorPiezas.Length; i++) {
            int random2 = UnityEngine.Random.Range(0, cant);
            random = vectorPiezas[i];
            vectorPiezas[i] = vectorPiezas[random2];
            vectorPiezas[random2] = random;
            
        }
        // matrizPosi marks with 1 each anchor where the current piece may go; it is cleared before
        // every piece.
        int[,] matrizPosi = new int[tam, tam];
        // difi 0 and 1 test each anchor with jugadaPosible; any higher value takes the else
        // branch.
        if (difi < 2) {
            for (int i = 0; i < vectorPiezas.Length; i++) {
                // Reset per piece, so the difi 1 limit only compares anchors tried for the same
                // piece.
                maxCont = 90;
                for (int m = 0; m < tam; m++) {
                    for (int n = 0; n < tam; n++) {
                        matrizPosi[m, n] = 0;
                    }
                }
                // Each case scans only the anchors whose four cells lie inside the board for that
                // shape; the ranges match cabePieza and the guards in moverPieza, which matters
                // because anyadirPieza indexes cells with no bounds check.
                switch (vectorPiezas[i]) {
                    // Type 0 covers its anchor plus the cells above, left and above-left, so both
                    // anchor coordinates start at 1.
                    case 0:
                        for (int k = 1; k < tam; k++) {
                            for (int o = 1; o < tam; o++) {
                                matrizPosi[k, o] = 1;
                                // Inside this loop i is below the list length, so jugadaPosible
                                // decides; it probes the placement on tablero and returns the
                                // board and counts as it found them.
                                if (i < vectorPiezas.Length && !jugadaPosible(vectorPiezas[i], k, o, difi)) {
                                    matrizPosi[k, o] = 0;
                                }
                                else if (i >= vectorPiezas.Length) {
                                    matrizPosi[k, o] = jugadaPosible2(vectorPiezas[i], k, o);
                                }
                            }
                        }
                        break;
                    case 1:
                        // Type 1 reaches three rows above its anchor, so rows start at 3 and any
                        // column is allowed.
                        for (int k = 3; k < tam; k++) {
                            for (int o = 0; o < tam; o++) {
                                matrizPosi[k, o] = 1;
                                if (i < vectorPiezas.Length && !jugadaPosible(vectorPiezas[i], k, o, difi)) {
                                    matrizPosi[k, o] = 0;
                                }
                                else if (i >= vectorPiezas.Length) {
                                    matrizPosi[k, o] = jugadaPosible2(vectorPiezas[i], k, o);
                                }
                            }
                        }
                        break;
                    case 2:
                        // Type 2 reaches three columns to the left, so columns start at 3 and any
                        // row is allowed.
                        for (int k = 0; k < tam; k++) {
                            for (int o = 3; o < tam; o++) {
                                matrizPosi[k, o] = 1;
                                if (i < vectorPiezas.Length && !jugadaPosible(vectorPiezas[i], k, o, difi)) {
                                    matrizPosi[k, o] = 0;
                                }
                                else if (i >= vectorPiezas.Length) {
                                    matrizPosi[k, o] = jugadaPosible2(vectorPiezas[i], k, o);
                                }
                            }
                        }
                        break;
                    case 3:
                        for (int k = 1; k < tam; k++) {
                            for (int o = 2; o < tam; o++) {
                                matrizPosi[k, o] = 1;
                                if (i < vectorPiezas.Length && !jugadaPosible(vectorPiezas[i], k, o, difi)) {
                                    matrizPosi[k, o] = 0;
                                }
                                else if (i >= vectorPiezas.Length) {
                                    matrizPosi[k, o] = jugadaPosible2(vectorPiezas[i], k, o);
                                }
                            }
                        }
                        break;
                    case 4:
                        // Type 4 also covers the cell below-left of its anchor, so the last row is
                        // excluded.
                        for (int k = 1; k < tam - 1; k++) {
                            for (int o = 1; o < tam; o++) {
                                matrizPosi[k, o] = 1;
                                if (i < vectorPiezas.Length && !jugadaPosible(vectorPiezas[i], k, o, difi)) {
                                    matrizPosi[k, o] = 0;
                                }
                                else if (i >= vectorPiezas.Length) {
                                    matrizPosi[k, o] = jugadaPosible2(vectorPiezas[i], k, o);
                                }
                            }
                        }
                        break;
                    case 5:
                        // Type 5 reaches one row down and two columns left, so rows stop before
                        // the last and columns start at 2.
                        for (int k = 0; k < tam - 1; k++) {
                            for (int o = 2; o < tam; o++) {
                                matrizPosi[k, o] = 1;
                                if (i < vectorPiezas.Length && !jugadaPosible(vectorPiezas[i], k, o, difi)) {
                                    matrizPosi[k, o] = 0;
                                }
                                else if (i >= vectorPiezas.Length) {
                                    matrizPosi[k, o] = jugadaPosible2(vectorPiezas[i], k, o);
                                }
                            }
                        }
                        break;
                    case 6:
                        for (int k = 2; k < tam; k++) {
                            for (int o = 1; o < tam; o++) {
                                matrizPosi[k, o] = 1;
                                if (i < vectorPiezas.Length && !jugadaPosible(vectorPiezas[i], k, o, difi)) {
                                    matrizPosi[k, o] = 0;
                                }
                                else if (i >= vectorPiezas.Length) {
                                    matrizPosi[k, o] = jugadaPosible2(vectorPiezas[i], k, o);
                                }
                            }
                        }
                        break;
                    case 7:
                        for (int k = 2; k < tam; k++) {
                            for (int o = 1; o < tam; o++) {
                                matrizPosi[k, o] = 1;
                                if (i < vectorPiezas.Length && !jugadaPosible(vectorPiezas[i], k, o, difi)) {
                                    matrizPosi[k, o] = 0;
                                }
                                else if (i >= vectorPiezas.Length) {
                                    matrizPosi[k, o] = jugadaPosible2(vectorPiezas[i], k, o);
                                }
                            }
                        }
                        break;
                    case 8:
                        for (int k = 0; k < tam - 1; k++) {
                            for (int o = 2; o < tam; o++) {
                                matrizPosi[k, o] = 1;
                                if (i < vectorPiezas.Length && !jugadaPosible(vectorPiezas[i], k, o, difi)) {
                                    matrizPosi[k, o] = 0;
                                }
                                else if (i >= vectorPiezas.Length) {
                                    matrizPosi[k, o] = jugadaPosible2(vectorPiezas[i], k, o);
                                }
                            }
                        }
                        break;
                    case 9:
                        for (int k = 2; k < tam; k++) {
                            for (int o = 1; o < tam; o++) {
                                matrizPosi[k, o] = 1;
                                if (i < vectorPiezas.Length && !jugadaPosible(vectorPiezas[i], k, o, difi)) {
                                    matrizPosi[k, o] = 0;
                                }
                                else if (i >= vectorPiezas.Length) {
                                    matrizPosi[k, o] = jugadaPosible2(vectorPiezas[i], k, o);
                                }
                            }
                        }
                        break;
                    case 10:
                        for (int k = 1; k < tam; k++) {
                            for (int o = 2; o < tam; o++) {
                                matrizPosi[k, o] = 1;
                                if (i < vectorPiezas.Length && !jugadaPosible(vectorPiezas[i], k, o, difi)) {
                                    matrizPosi[k, o] = 0;
                                }
                                else if (i >= vectorPiezas.Length) {
                                    matrizPosi[k, o] = jugadaPosible2(vectorPiezas[i], k, o);
                                }
                            }
                        }
                        break;
                    case 11:
                        for (int k = 2; k < tam; k++) {
                            for (int o = 1; o < tam; o++) {
                                matrizPosi[k, o] = 1;
                                if (i < vectorPiezas.Length && !jugadaPosible(vectorPiezas[i], k, o, difi)) {
                                    matrizPosi[k, o] = 0;
                                }
                                else if (i >= vectorPiezas.Length) {
                                    matrizPosi[k, o] = jugadaPosible2(vectorPiezas[i], k, o);
                                }
                            }
                        }
                        break;
                    case 12:
                        for (int k = 1; k < tam; k++) {
                            for (int o = 2; o < tam; o++) {
                                matrizPosi[k, o] = 1;
                                if (i < vectorPiezas.Length && !jugadaPosible(vectorPiezas[i], k, o, difi)) {
                                    matrizPosi[k, o] = 0;
                                }
                                else if (i >= vectorPiezas.Length) {
                                    matrizPosi[k, o] = jugadaPosible2(vectorPiezas[i], k, o);
                                }
                            }
                        }
                        break;
                    case 13:
                        // Type 13 covers two rows below its anchor, so rows stop at tam-3.
                        for (int k = 0; k < tam - 2; k++) {
                            for (int o = 1; o < tam; o++) {
                                matrizPosi[k, o] = 1;
                                if (i < vectorPiezas.Length && !jugadaPosible(vectorPiezas[i], k, o, difi)) {
                                    matrizPosi[k, o] = 0;
                                }
                                else if (i >= vectorPiezas.Length) {
                                    matrizPosi[k, o] = jugadaPosible2(vectorPiezas[i], k, o);
                                }
                            }
                        }
                        break;
                    case 14:
                        for (int k = 1; k < tam; k++) {
                            for (int o = 2; o < tam; o++) {
                                matrizPosi[k, o] = 1;
                                if (i < vectorPiezas.Length && !jugadaPosible(vectorPiezas[i], k, o, difi)) {
                                    matrizPosi[k, o] = 0;
                                }
                                else if (i >= vectorPiezas.Length) {
                                    matrizPosi[k, o] = jugadaPosible2(vectorPiezas[i], k, o);
                                }
                            }
                        }
                        break;
                }
                // Counts the anchors accepted for this piece.
                int cont2 = 0;
                for (int l = 0; l < tam; l++) {
                    for (int m = 0; m < tam; m++) {
                        if (matrizPosi[l, m] == 1) {
                            cont2++;
                        }
                    }
                }
                // No anchor fits: the piece is dropped and its count lowered, keeping piezas equal
                // to what is actually stacked. With cont2 at 0 the selection loop below finds no
                // marked cell, so nothing is placed.
                if (cont2 == 0) {
                    piezas[vectorPiezas[i]]--;
                }
                // Unity's integer Random.Range excludes its upper bound, so random is one of 0 to
                // cont2-1.
                random = UnityEngine.Random.Range(0, cont2);
                cont2 = 0;
                // Places the piece at the random-th marked anchor counted in row-major order.
                // Example: anchors marked at (1,1), (1,3) and (2,2) with random 2 place it at
                // (2,2).
                for (int l = 0; l < tam; l++) {
                    for (int m = 0; m < tam; m++) {
                        if (matrizPosi[l, m] == 1) {
                            if (cont2 == random) {
                                anyadirPieza(tablero, vectorPiezas[i], l, m);
                                cont2++;
                            }
                            else {
                                cont2++;
                            }
                        }
                    }
                }
            }
        }
        else {
            // For difi 2 or more, anchors are filtered by bounds and the height limit only, so a
            // stacked piece need not be removable by exactly one type.
            for (int i = 0; i < vectorPiezas.Length; i++) {
                for (int m = 0; m < tam; m++) {
                    for (int n = 0; n < tam; n++) {
                        matrizPosi[m, n] = 0;
                    }
                }
                for (int l = 0; l < tam; l++) {
                    for(int m = 0; m < tam; m++) {
                        // unica becomes true when the anchor keeps all four cells of this shape on
                        // the board; the ranges are the same as in cabePieza.
                        bool unica = false;
                        switch (vectorPiezas[i]) {
                            case 0:
                                if(l >= 1 && l < tamanyo && m >= 1 && m < tamanyo) {
                                    unica = true;
                                }
                                break;
                            case 1:
                                if (l >= 3 && l < tamanyo && m >= 0 && m < tamanyo) {
                                    unica = true;
                                }
                                break;
                            case 2:
                                if (l >= 0 && l < tamanyo && m >= 3 && m < tamanyo) {
                                    unica = true;
                                }
                                break;
                            case 3:
                                if (l >= 1 && l < tamanyo && m >= 2 && m < tamanyo) {
                                    unica = true;
                                }
                                break;
                            case 4:
                                if (l >= 1 && l < tamanyo - 1 && m >= 1 && m < tamanyo) {
                                    unica = true;
                                }
                                break;
                            case 5:
                                if (l >= 0 && l < tamanyo - 1 && m >= 2 && m < tamanyo) {
                                    unica = true;
                                }
                                break;
                            case 6:
                                if (l >= 2 && l < tamanyo && m >= 1 && m < tamanyo) {
                                    unica = true;
                                }
                                break;
                            case 7:
                                if (l >= 2 && l < tamanyo && m >= 1 && m < tamanyo) {
                                    unica = true;
                                }
                                break;
                            case 8:
                                if (l >= 0 && l < tamanyo - 1 && m >= 2 && m < tamanyo) {
                                    unica = true;
                                }
                                break;
                            case 9:
                                if (l >= 2 && l < tamanyo && m >= 1 && m < tamanyo) {
                                    unica = true;
                                }
                                break;
                            case 10:
                                if (l >= 1 && l < tamanyo && m >= 2 && m < tamanyo) {
                                    unica = true;
                                }
                                break;
                            case 11:
                                if (l >= 2 && l < tamanyo && m >= 1 && m < tamanyo) {
                                    unica = true;
                                }
                                break;
                            case 12:
                                if (l >= 1 && l < tamanyo && m >= 2 && m < tamanyo) {
                                    unica = true;
                                }
                                break;
                            case 13:
                                if (l >= 0 && l < tamanyo - 2 && m >= 1 && m < tamanyo) {
                                    unica = true;
                                }
                                break;
                            case 14:
                                if (l >= 1 && l < tamanyo && m >= 2 && m < tamanyo) {
                                    unica = true;
                                }
                                break;
                        }
                        // unica is tested first so jugadaPosible2, which writes the piece onto
                        // tablero before checking, is only reached for in-bounds anchors.
                        if(unica && jugadaPosible2(vectorPiezas[i], l, m) == 1) {
                            matrizPosi[l, m] = 1;
                        }

                    }
                }
                int cont2 = 0;
                for(int l = 0; l < tam; l++ ) {
                    for (int m = 0; m < tam; m++) {
                        if (matrizPosi[l, m] == 1) {
                            cont2++;
                        }
                    }
                }
                // Same drop rule as the other branch: a piece with no valid anchor is taken out of
                // the count.
                if(cont2 == 0) {
                    piezas[vectorPiezas[i]]--;
                }
                random = UnityEngine.Random.Range(0, cont2);
                cont2 = 0;
                for (int l = 0; l < tam; l++) {
                    for (int m = 0; m < tam; m++) {
                        if (matrizPosi[l, m] == 1) {
                            if (cont2 == random) {
                                anyadirPieza(tablero, vectorPiezas[i], l, m);
                                cont2++;
                            }
                            else {
                                cont2++;
                            }
                        }
                    }
                }
            }
        }
    }
	/// <summary>
	/// Starts an empty game with the three given types and every count at 0; pieces are then added
	/// through meterPiezas, anyadirCrear or fliparPartida.
	/// </summary>
	public Partida(int tam, int pie1, int pie2, int pie3){
        pieza1 = pie1;
        pieza2 = pie2;
        pieza3 = pie3;
        tamanyo = tam;
        piezas = new int[15];
        tablero = new int[tam, tam];
	}

    /// <summary>
    /// Keeps tab and vec as passed rather than copying them, so changes made through this object
    /// are visible to any other holder of those arrays.
    /// </summary>
    public Partida(int tam, int pie1, int pie2, int pie3, int[,] tab, int[] vec) {
        pieza1 = pie1;
        pieza2 = pie2;
        pieza3 = pie3;
        tamanyo = tam;
        piezas = vec;
        tablero = tab;
    }

    /// <summary>
    /// Builds an independent copy: getMatriz and getPiezas return new arrays, so moves on the copy
    /// leave part untouched.
    /// </summary>
    public Partida(Partida part) {
        tablero = part.getMatriz();
        piezas = part.getPiezas();
        pieza1 = part.getFig1();
        pieza2 = part.getFig2();
        pieza3 = part.getFig3();
        tamanyo = part.getTamanyo();
    }

    ///--------------------- Métodos para jugar contra si mismo-------------------------------

    public void meterPiezas(int cant, int pieza) {
        // Adds cant pieces of one type. The count is raised first so placement probes find it
        // nonzero; introducirPiezas then lowers it again for each piece that finds no anchor.
        int[] vectorPiezas = new int[cant];
        for(int i = 0; i < cant; i++) {
            vectorPiezas[i] = pieza;
        }
        piezas[pieza] += cant;
        introducirPiezas(vectorPiezas);
    }

    /// <summary>
    /// Stacks each piece of vectorPiezas onto tablero in list order with the difi 0 rule: height
    /// limit plus a covered cell removable by exactly one of the three types. The caller must
    /// already have counted these pieces in piezas. Returns true only if no piece found any anchor,
    /// which includes an empty list.
    /// </summary>
    public bool introducirPiezas(int[] vectorPiezas) {
        // Stays true until some piece has at least one valid anchor.
        bool dificil = true;
        int random;
        int difi = 0;
        int[,] matrizPosi = new int[tamanyo, tamanyo];
        for (int i = 0; i < vectorPiezas.Length; i++) {
            // maxCont is only read by jugadaPosible when difi is 1, so with difi 0 this reset does
            // not change which anchors pass.
            maxCont = 90;
            for (int m = 0; m < tamanyo; m++) {
                for (int n = 0; n < tamanyo; n++) {
                    matrizPosi[m, n] = 0;
                }
            }
            // The anchor ranges per type are the same as in the generating constructor.
            switch (vectorPiezas[i]) {
                case 0:
                    for (int k = 1; k < tamanyo; k++) {
                        for (int o = 1; o < tamanyo; o++) {
                            matrizPosi[k, o] = 1;
                            // An anchor stays marked only if jugadaPosible accepts it with difi 0.
                            if (i < vectorPiezas.Length && !jugadaPosible(vectorPiezas[i], k, o, difi)) {
                                matrizPosi[k, o] = 0;
                            }
                            else if (i >= vectorPiezas.Length) {
                                matrizPosi[k, o] = jugadaPosible2(vectorPiezas[i], k, o);
                            }
                        }
                    }
                    break;
                case 1:
                    for (int k = 3; k < tamanyo; k++) {
                        for (int o = 0; o < tamanyo; o++) {
                            matrizPosi[k, o] = 1;
                            if (i < vectorPiezas.Length && !jugadaPosible(vectorPiezas[i], k, o, difi)) {
                                matrizPosi[k, o] = 0;
                            }
                            else if (i >= vectorPiezas.Length) {
                                matrizPosi[k, o] = jugadaPosible2(vectorPiezas[i], k, o);
                            }
                        }
                    }
                    break;
                case 2:
                    for (int k = 0; k < tamanyo; k++) {
                        for (int o = 3; o < tamanyo; o++) {
                            matrizPosi[k, o] = 1;
                            if (i < vectorPiezas.Length && !jugadaPosible(vectorPiezas[i], k, o, difi)) {
                                matrizPosi[k, o] = 0;
                            }
                            else if (i >= vectorPiezas.Length) {
                                matrizPosi[k, o] = jugadaPosible2(vectorPiezas[i], k, o);
                            }
                        }
                    }
                    break;
                case 3:
                    for (int k = 1; k < tamanyo; k++) {
                        for (int o = 2; o < tamanyo; o++) {
                            matrizPosi[k, o] = 1;
                            if (i < vectorPiezas.Length && !jugadaPosible(vectorPiezas[i], k, o, difi)) {
                                matrizPosi[k, o] = 0;
                            }
                            else if (i >= vectorPiezas.Length) {
                                matrizPosi[k, o] = jugadaPosible2(vectorPiezas[i], k, o);
                            }
                        }
                    }
                    break;
                case 4:
                    for (int k = 1; k < tamanyo - 1; k++) {
                        for (int o = 1; o < tamanyo; o++) {
                            matrizPosi[k, o] = 1;
                            if (i < vectorPiezas.Length && !jugadaPosible(vectorPiezas[i], k, o, difi)) {
                                matrizPosi[k, o] = 0;
                            }
                            else if (i >= vectorPiezas.Length) {
                                matrizPosi[k, o] = jugadaPosible2(vectorPiezas[i], k, o);
                            }
                        }
                    }
                    break;
                case 5:
                    for (int k = 0; k < tamanyo - 1; k++) {
                        for (int o = 2; o < tamanyo; o++) {
                            matrizPosi[k, o] = 1;
                            if (i < vectorPiezas.Length && !jugadaPosible(vectorPiezas[i], k, o, difi)) {
                                matrizPosi[k, o] = 0;
                            }
                            else if (i >= vectorPiezas.Length) {
                                matrizPosi[k, o] = jugadaPosible2(vectorPiezas[i], k, o);
                            }
                        }
                    }
                    break;
                case 6:
                    for (int k = 2; k < tamanyo; k++) {
                        for (int o = 1; o < tamanyo; o++) {
                            matrizPosi[k, o] = 1;
                            if (i < vectorPiezas.Length && !jugadaPosible(vectorPiezas[i], k, o, difi)) {
                                matrizPosi[k, o] = 0;
                            }
                            else if (i >= vectorPiezas.Length) {
                                matrizPosi[k, o] = jugadaPosible2(vectorPiezas[i], k, o);
                            }
                        }
                    }
                    break;
                case 7:
                    for (int k = 2; k < tamanyo; k++) {
                        for (int o = 1; o < tamanyo; o++) {
                            matrizPosi[k, o] = 1;
                            if (i < vectorPiezas.Length && !jugadaPosible(vectorPiezas[i], k, o, difi)) {
                                matrizPosi[k, o] = 0;
                            }
                            else if (i >= vectorPiezas.Length) {
                                matrizPosi[k, o] = jugadaPosible2(vectorPiezas[i], k, o);
                            }
                        }
                    }
                    break;
                case 8:
                    for (int k = 0; k < tamanyo - 1; k++) {
                        for (int o = 2; o < tamanyo; o++) {
                            matrizPosi[k, o] = 1;
                            if (i < vectorPiezas.Length && !jugadaPosible(vectorPiezas[i], k, o, difi)) {
                                matrizPosi[k, o] = 0;
                            }
                            else if (i >= vectorPiezas.Length) {
                                matrizPosi[k, o] = jugadaPosible2(vectorPiezas[i], k, o);
                            }
                        }
                    }
                    break;
                case 9:
                    for (int k = 2; k < tamanyo; k++) {
                        for (int o = 1; o < tamanyo; o++) {
                            matrizPosi[k, o] = 1;
                            if (i < vectorPiezas.Length && !jugadaPosible(vectorPiezas[i], k, o, difi)) {
                                matrizPosi[k, o] = 0;
                            }
                            else if (i >= vectorPiezas.Length) {
                                matrizPosi[k, o] = jugadaPosible2(vectorPiezas[i], k, o);
                            }
                        }
                    }
                    break;
                case 10:
                    for (int k = 1; k < tamanyo; k++) {
                        for (int o = 2; o < tamanyo; o++) {
                            matrizPosi[k, o] = 1;
                            if (i < vectorPiezas.Length && !jugadaPosible(vectorPiezas[i], k, o, difi)) {
                                matrizPosi[k, o] = 0;
                            }
                            else if (i >= vectorPiezas.Length) {
                                matrizPosi[k, o] = jugadaPosible2(vectorPiezas[i], k, o);
                            }
                        }
                    }
                    break;
                case 11:
                    for (int k = 2; k < tamanyo; k++) {
                        for (int o = 1; o < tamanyo; o++) {
                            matrizPosi[k, o] = 1;
                            if (i < vectorPiezas.Length && !jugadaPosible(vectorPiezas[i], k, o, difi)) {
                                matrizPosi[k, o] = 0;
                            }
                            else if (i >= vectorPiezas.Length) {
                                matrizPosi[k, o] = jugadaPosible2(vectorPiezas[i], k, o);
                            }
                        }
                    }
                    break;
                case 12:
                    for (int k = 1; k < tamanyo; k++) {
                        for (int o = 2; o < tamanyo; o++) {
                            matrizPosi[k, o] = 1;
                            if (i < vectorPiezas.Length && !jugadaPosible(vectorPiezas[i], k, o, difi)) {
                                matrizPosi[k, o] = 0;
                            }
                            else if (i >= vectorPiezas.Length) {
                                matrizPosi[k, o] = jugadaPosible2(vectorPiezas[i], k, o);
                            }
                        }
                    }
                    break;
                case 13:
                    for (int k = 0; k < tamanyo - 2; k++) {
                        for (int o = 1; o < tamanyo; o++) {
                            matrizPosi[k, o] = 1;
                            if (i < vectorPiezas.Length && !jugadaPosible(vectorPiezas[i], k, o, difi)) {
                                matrizPosi[k, o] = 0;
                            }
                            else if (i >= vectorPiezas.Length) {
                                matrizPosi[k, o] = jugadaPosible2(vectorPiezas[i], k, o);
                            }
                        }
                    }
                    break;
                case 14:
                    for (int k = 1; k < tamanyo; k++) {
                        for (int o = 2; o < tamanyo; o++) {
                            matrizPosi[k, o] = 1;
                            if (i < vectorPiezas.Length && !jugadaPosible(vectorPiezas[i], k, o, difi)) {
                                matrizPosi[k, o] = 0;
                            }
                            else if (i >= vectorPiezas.Length) {
                                matrizPosi[k, o] = jugadaPosible2(vectorPiezas[i], k, o);
                            }
                        }
                    }
                    break;
            }
            int cont2 = 0;
            for (int k = 0; k < tamanyo; k++) {
                for (int o = 0; o < tamanyo; o++) {
                    if (matrizPosi[k, o] == 1) {
                        cont2++;
                    }
                }
            }
            // A piece with no anchor is dropped from the count, as in the constructor.
            if (cont2 == 0) {
                piezas[vectorPiezas[i]]--;
            }
            // One placeable piece is enough to make the result false.
            if (dificil && cont2 != 0) {
                dificil = false;
            }
            // Picks one of the cont2 anchors; when cont2 is 0 no cell is marked, so the loop below
            // places nothing.
            random = UnityEngine.Random.Range(0, cont2);
            cont2 = 0;
            for (int k = 0; k < tamanyo; k++) {
                for (int o = 0; o < tamanyo; o++) {
                    if (matrizPosi[k, o] == 1) {
                        if (cont2 == random) {
                            anyadirPieza(tablero, vectorPiezas[i], k, o);
                            cont2++;
                        }
                        else {
                            cont2++;
                        }
                    }
                }
            }
        }
        // true means every piece in the list was dropped.
        return dificil;
    }

    /// <summary>
    /// Adds cant random pieces drawn uniformly from the three types in play, raising piezas as it
    /// draws, then stacks them in shuffled order. Returns the introducirPiezas result: true when
    /// none of them could be placed.
    /// </summary>
    public bool fliparPartida(int cant) {
        // vector holds only this batch's counts, so pieces already on the board are not stacked
        // again.
        int[] vector = new int[15];
        for (int i = 0; i < cant; i++) {
            int random = UnityEngine.Random.Range(0, 3);
            if (random == 0) {
                vector[pieza1]++;
                piezas[pieza1]++;
            }
            else if (random == 1) {
                vector[pieza2]++;
                piezas[pieza2]++;
            }
            else {
                vector[pieza3]++;
                piezas[pieza3]++;
            }
        }
        // Lists the batch grouped by type, then shuffles it with the same swap loop as the
        // constructor. With cant 0 the list is empty and the result is true.
        int[] vectorPiezas = new int[cant];
        int cont3 = 0;
        for (int i = 0; i < 15; i++) {
            for (int j = 0; j < vector[i]; j++) {
                vectorPiezas[cont3] = i;
                cont3++;
            }
        }
        for (int i = 0; i < vectorPiezas.Length; i++) {
            int random2 = UnityEngine.Random.Range(0, cant);
            int random = vectorPiezas[i];
            vectorPiezas[i] = vectorPiezas[random2];
            vectorPiezas[random2] = random;

        }
        return introducirPiezas(vectorPiezas);
    }

    /// <summary>
    /// Returns true when every occupied cell lies under some position where one of the three types
    /// could be lifted now, ignoring remaining counts; false when an occupied cell is covered by no
    /// such position.
    /// </summary>
    public bool buscarFallo() {
        bool vueltaAtras = true;
        bool[,] comprobar = new bool[tamanyo, tamanyo];
        for(int i = 0; i < tamanyo; i++) {
            for(int j = 0; j < tamanyo; j++) {
                // Empty cells need no cover.
                if(tablero[i, j] == 0) {
                    comprobar[i, j] = true;
                }
                else {
                    // Each occupied cell is tried as the anchor for all three types; a match marks
                    // all four covered cells, which may come before or after (i, j) in the scan,
                    // so the verdict waits for the second pass.
                    checkPiezas(comprobar, pieza1, i, j);
                    checkPiezas(comprobar, pieza2, i, j);
                    checkPiezas(comprobar, pieza3, i, j);
                }

            }
        }
        // Any cell still false is occupied and uncovered.
        for (int i = 0; i < tamanyo; i++) {
            for (int j = 0; j < tamanyo; j++) {
                if (comprobar[i, j] == false) {
                    vueltaAtras = false;
                }
            }
        }
        return vueltaAtras;
    }

    /// <summary>
    /// Marks in tabBool the four cells of type pieza anchored at (f, c) when the anchor is in
    /// bounds and the three other cells are occupied. It reads no counts and changes nothing on
    /// tablero; it does not test tablero[f, c] itself, so buscarFallo only calls it for occupied
    /// anchors.
    /// </summary>
    public void checkPiezas(bool[,] tabBool, int pieza, int f, int c) {
        switch (pieza) {
            case 0:
                // Bounds come first so the short-circuit && stops before any cell off the board is
                // read.
                if (f >= 1 && f < tamanyo && c >= 1 && c < tamanyo
                    && tablero[f - 1, c] != 0 && tablero[f, c - 1] != 0
                    && tablero[f - 1, c - 1] != 0) {
                    tabBool[f, c] = true;
                    tabBool[f - 1, c] = true;
                    tabBool[f, c - 1] = true;
                    tabBool[f - 1, c - 1] = true;
                }
                break;
            case 1:
                if (f >= 3 && f < tamanyo && c >= 0 && c < tamanyo
                    && tablero[f - 1, c] != 0 && tablero[f - 2, c] != 0
                    && tablero[f - 3, c] != 0) {
                    tabBool[f, c] = true;
                    tabBool[f - 1, c] = true;
                    tabBool[f - 2, c] = true;
                    tabBool[f - 3, c] = true;
                }
                break;
            case 2:
                if (f >= 0 && f < tamanyo && c >= 3 && c < tamanyo
                    && tablero[f, c - 1] != 0 && tablero[f, c - 2] != 0
                    && tablero[f, c - 3] != 0) {
                    tabBool[f, c] = true;
                    tabBool[f, c - 1] = true;
                    tabBool[f, c - 2] = true;
                    tabBool[f, c - 3] = true;
                }
                break;
            case 3:
                if (f >= 1 && f < tamanyo && c >= 2 && c < tamanyo
                    && tablero[f, c - 1] != 0 && tablero[f - 1, c - 1] != 0
                    && tablero[f - 1, c - 2] != 0) {
                    tabBool[f, c] = true;
                    tabBool[f, c - 1] = true;
                    tabBool[f - 1, c - 1] = true;
                    tabBool[f - 1, c - 2] = true;
                }
                break;
            case 4:
                // Type 4 looks one row below its anchor, so its rows stop at tamanyo-2.
                if (f >= 1 && f < tamanyo - 1 && c >= 1 && c < tamanyo
                    && tablero[f - 1, c] != 0 && tablero[f, c - 1] != 0
                    && tablero[f + 1, c - 1] != 0) {
                    tabBool[f, c] = true;
                    tabBool[f - 1, c] = true;
                    tabBool[f, c - 1] = true;
                    tabBool[f + 1, c - 1] = true;
                }
                break;
            case 5:
                if (f >= 0 && f < tamanyo - 1 && c >= 2 && c < tamanyo
                    && tablero[f, c - 1] != 0 && tablero[f + 1, c - 1] != 0
                    && tablero[f + 1, c - 2] != 0) {
                    tabBool[f, c] = true;
                    tabBool[f, c - 1] = true;
                    tabBool[f + 1, c - 1] = true;
                    tabBool[f + 1, c - 2] = true;
                }
                break;
            case 6:
                if (f >= 2 && f < tamanyo && c >= 1 && c < tamanyo
                    && tablero[f - 1, c] != 0 && tablero[f - 1, c - 1] != 0
                    && tablero[f - 2, c - 1] != 0) {
                    tabBool[f, c] = true;
                    tabBool[f - 1, c] = true;
                    tabBool[f - 1, c - 1] = true;
                    tabBool[f - 2, c - 1] = true;
                }
                break;
            case 7:
                if (f >= 2 && f < tamanyo && c >= 1 && c < tamanyo
                    && tablero[f, c - 1] != 0 && tablero[f - 1, c - 1] != 0
                    && tablero[f - 2, c - 1] != 0) {
                    tabBool[f, c] = true;
                    tabBool[f, c - 1] = true;
                    tabBool[f - 1, c - 1] = true;
                    tabBool[f - 2, c - 1] = true;
                }
                break;
            case 8:
                if (f >= 0 && f < tamanyo - 1 && c >= 2 && c < tamanyo
                    && tablero[f, c - 1] != 0 && tablero[f, c - 2] != 0
                    && tablero[f + 1, c - 2] != 0) {
                    tabBool[f, c] = true;
                    tabBool[f, c - 1] = true;
                    tabBool[f, c - 2] = true;
                    tabBool[f + 1, c - 2] = true;
                }
                break;
            case 9:
                if (f >= 2 && f < tamanyo && c >= 1 && c < tamanyo
                    && tablero[f - 1, c] != 0 && tablero[f - 2, c] != 0
                    && tablero[f - 2, c - 1] != 0) {
                    tabBool[f, c] = true;
                    tabBool[f - 1, c] = true;
                    tabBool[f - 2, c] = true;
                    tabBool[f - 2, c - 1] = true;
                }
                break;
            case 10:
                if (f >= 1 && f < tamanyo && c >= 2 && c < tamanyo
                    && tablero[f - 1, c] != 0 && tablero[f, c - 1] != 0
                    && tablero[f, c - 2] != 0) {
                    tabBool[f, c] = true;
                    tabBool[f - 1, c] = true;
                    tabBool[f, c - 1] = true;
                    tabBool[f, c - 2] = true;
                }
                break;
            case 11:
                if (f >= 2 && f < tamanyo && c >= 1 && c < tamanyo
                    && tablero[f, c - 1] != 0 && tablero[f - 1, c] != 0
                    && tablero[f - 2, c] != 0) {
                    tabBool[f, c] = true;
                    tabBool[f, c - 1] = true;
                    tabBool[f - 1, c] = true;
                    tabBool[f - 2, c] = true;
                }
                break;
            case 12:
                if (f >= 1 && f < tamanyo && c >= 2 && c < tamanyo
                    && tablero[f, c - 1] != 0 && tablero[f, c - 2] != 0
                    && tablero[f - 1, c - 2] != 0) {
                    tabBool[f, c] = true;
                    tabBool[f, c - 1] = true;
                    tabBool[f, c - 2] = true;
                    tabBool[f - 1, c - 2] = true;
                }
                break;
            case 13:
                if (f >= 0 && f < tamanyo - 2 && c >= 1 && c < tamanyo
                    && tablero[f, c - 1] != 0 && tablero[f + 1, c - 1] != 0
                    && tablero[f + 2, c - 1] != 0) {
                    tabBool[f, c] = true;
                    tabBool[f, c - 1] = true;
                    tabBool[f + 1, c - 1] = true;
                    tabBool[f + 2, c - 1] = true;
                }
                break;
            case 14:
                if (f >= 1 && f < tamanyo && c >= 2 && c < tamanyo
                    && tablero[f - 1, c] != 0 && tablero[f - 1, c - 1] != 0
                    && tablero[f - 1, c - 2] != 0) {
                    tabBool[f, c] = true;
                    tabBool[f - 1, c] = true;
                    tabBool[f - 1, c - 1] = true;
                    tabBool[f - 1, c - 2] = true;
                }
                break;
        }
    }

    /// <summary>
    /// Picks the three types for a new game from up to three given types, where -1 means not given;
    /// p2 counts only if p1 is given and p3 only if p2 is. Missing types come from families not yet
    /// used, then board and counts are cleared and three random pieces are stacked by
    /// fliparPartida(3).
    /// </summary>
    public void setPieza(int p1, int p2, int p3) {
        int[] vector = new int[6];
        int random;
        int cont = 0;
        // buscarFamilia sets piezas to 1 for each given type and marks its family with 2 in
        // vector; cont counts how many types were given.
        if (p1 != -1) {
            buscarFamilia(p1, vector);
            cont++;
            if (p2 != -1) {
                buscarFamilia(p2, vector);
                cont++;
                if (p3 != -1) {
                    buscarFamilia(p3, vector);
                    cont++;
                }
            }
        }
        // With all three given they are used in the given order and no families are drawn.
        if(cont == 3) {
            pieza1 = p1;
            pieza2 = p2;
            pieza3 = p3;
        }
        else if(cont == 1) {
            // One type given: two more families are drawn by the skip walk, treating both given
            // (2) and newly drawn (1) families as taken. Example: vector = [0,2,0,0,0,0] and
            // random 1: i=0 is free, i=1 is taken so random becomes 2, i=2 is free, and family 2
            // is marked 1.
            random = UnityEngine.Random.Range(0, 5);
            for (int i = 0; i <= random; i++) {
                if (vector[i] == 2 || vector[i] == 1)
                    random = random + 1;
            }
            vector[random] = 1;
            random = UnityEngine.Random.Range(0, 4);
            for (int i = 0; i <= random; i++) {
                if (vector[i] == 2 || vector[i] == 1)
                    random = random + 1;
            }
            vector[random] = 1;
        }
        else if(cont == 2) {
            // Two types given: one family is drawn from the four left.
            random = UnityEngine.Random.Range(0, 4);
            for (int i = 0; i <= random; i++) {
                if (vector[i] == 2 || vector[i] == 1)
                    random = random + 1;
            }
            vector[random] = 1;
        }
        // Only families marked 1, the newly drawn ones, get a random type; families marked 2
        // already had their piezas entry set by buscarFamilia.
        for (int i = 0; i < 6; i++) {
            if (vector[i] == 1) {
                if (i == 0) {
                    piezas[0]++;
                }
                else if (i == 1) {
                    piezas[1 + UnityEngine.Random.Range(0, 2)]++;
                }
                else if (i == 2) {
                    piezas[3 + UnityEngine.Random.Range(0, 2)]++;
                }
                else if (i == 3) {
                    piezas[5 + UnityEngine.Random.Range(0, 2)]++;
                }
                else if (i == 4) {
                    piezas[7 + UnityEngine.Random.Range(0, 4)]++;
                }
                else {
                    piezas[11 + UnityEngine.Random.Range(0, 4)]++;
                }
            }
        }
        // With fewer than three given, pieza1..3 are filled in ascending index from the entries
        // equal to 1, so a given type may land in a different field than it was passed in.
        if (cont != 3) {
            random = 1;
            for (int i = 0; i < 15; i++) {
                if (piezas[i] == 1) {
                    if (random == 1) {
                        pieza1 = i;
                        random = 2;
                    }
                    else if (random == 2) {
                        pieza2 = i;
                        random = 3;
                    }
                    else if (random == 3) {
                        pieza3 = i;
                    }
                }
            }
        }
        // vaciarTablero also zeroes piezas, so the 1s used to choose the types are discarded
        // before fliparPartida stacks and counts the three starting pieces.
        vaciarTablero();
        fliparPartida(3);
    }

    /// <summary>
    /// Records type p as chosen: sets its count to 1 and marks its family in pi with 2. The
    /// thresholds group types 0, 1-2, 3-4, 5-6, 7-10 and 11-14 into families 0 to 5.
    /// </summary>
    public void buscarFamilia(int p, int[] pi) {
        piezas[p] = 1;
        if (p < 1)
            pi[0] = 2;
        else if (p < 3)
            pi[1] = 2;
        else if (p < 5)
            pi[2] = 2;
        else if (p < 7)
            pi[3] = 2;
        else if (p < 11)
            pi[4] = 2;
        else
            pi[5] = 2;
    }

    /// <summary>
    /// Returns true when none of the three types can be lifted anywhere with its current count,
    /// which includes an empty board, and false as soon as one removal exists. The removal it finds
    /// is undone at once, so the board and counts are unchanged.
    /// </summary>
    public bool buscarFinal() {
        bool noFin = false;
        // The !noFin conditions end both loops right after the first removal found.
        for (int i = 0; i < tamanyo && !noFin; i++) {
            for (int j = 0; j < tamanyo && !noFin; j++) {
                if (piezas[pieza1] != 0) {
                    // The assignment stores the moverPieza result in noFin; on success the piece
                    // is put back and its count restored.
                    if (noFin = moverPieza(pieza1, i, j)) {
                        anyadirPieza(tablero, pieza1, i, j);
                        piezas[pieza1]++;
                    }
                }
                // Later types are skipped once a removal is found at this cell.
                if (!noFin && piezas[pieza2] != 0) {
                    if (noFin = moverPieza(pieza2, i, j)) {
                        anyadirPieza(tablero, pieza2, i, j);
                        piezas[pieza2]++;
                    }
                }
                if (!noFin && piezas[pieza3] != 0) {
                    if (noFin = moverPieza(pieza3, i, j)) {
                        anyadirPieza(tablero, pieza3, i, j);
                        piezas[pieza3]++;
                    }
                }
            }
        }
        if (noFin) {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Reports whether all four cells of type p anchored at (f, c) fall inside the board, using
    /// tamanyo alone; the matrix passed in is not read. Types outside 0 to 14 give false.
    /// </summary>
    public bool cabePieza(int[,] matriz, int p, int f, int c) {
        bool unica = false;
        switch (p) {
            case 0:
                if (f >= 1 && f < tamanyo && c >= 1 && c < tamanyo) {
                    unica = true;
                }
                break;
            case 1:
                if (f >= 3 && f < tamanyo && c >= 0 && c < tamanyo) {
                    unica = true;
                }
                break;
            case 2:
                if (f >= 0 && f < tamanyo && c >= 3 && c < tamanyo) {
                    unica = true;
                }
                break;
            case 3:
                if (f >= 1 && f < tamanyo && c >= 2 && c < tamanyo) {
                    unica = true;
                }
                break;
            case 4:
                if (f >= 1 && f < tamanyo - 1 && c >= 1 && c < tamanyo) {
                    unica = true;
                }
                break;
            case 5:
                if (f >= 0 && f < tamanyo - 1 && c >= 2 && c < tamanyo) {
                    unica = true;
                }
                break;
            case 6:
                if (f >= 2 && f < tamanyo && c >= 1 && c < tamanyo) {
                    unica = true;
                }
                break;
            case 7:
                if (f >= 2 && f < tamanyo && c >= 1 && c < tamanyo) {
                    unica = true;
                }
                break;
            case 8:
                if (f >= 0 && f < tamanyo - 1 && c >= 2 && c < tamanyo) {
                    unica = true;
                }
                break;
            case 9:
                if (f >= 2 && f < tamanyo && c >= 1 && c < tamanyo) {
                    unica = true;
                }
                break;
            case 10:
                if (f >= 1 && f < tamanyo && c >= 2 && c < tamanyo) {
                    unica = true;
                }
                break;
            case 11:
                if (f >= 2 && f < tamanyo && c >= 1 && c < tamanyo) {
                    unica = true;
                }
                break;
            case 12:
                if (f >= 1 && f < tamanyo && c >= 2 && c < tamanyo) {
                    unica = true;
                }
                break;
            case 13:
                if (f >= 0 && f < tamanyo - 2 && c >= 1 && c < tamanyo) {
                    unica = true;
                }
                break;
            case 14:
                if (f >= 1 && f < tamanyo && c >= 2 && c < tamanyo) {
                    unica = true;
                }
                break;
        }
        return unica;
    }

    /// <summary>
    /// Places one piece of type p at (f, c) and counts it, but only if it fits the board and no
    /// cell would exceed 4; otherwise nothing changes.
    /// </summary>
    public void anyadirCrear(int p, int f, int c) {
        bool unica = cabePieza(getMatriz(),p,f,c);
        if (unica && jugadaPosible2(p, f, c) == 1) {
            anyadirPieza(tablero, p, f, c);
            piezas[p]++;
        }
    }

    /// <summary>
    /// Returns 1 if placing p at (f, c) keeps every cell at 4 or less, else 0, and leaves tablero
    /// and piezas as they were. The anchor must be in bounds for p, since anyadirPieza does no
    /// checks.
    /// </summary>
    public int jugadaPosible2(int p, int f, int c) {
        // Trial placement on the real board, undone below on both paths.
        anyadirPieza(tablero, p, f, c);
        for (int i = 0; i < tamanyo; i++) {
            for (int j = 0; j < tamanyo; j++) {
                // A cell reaching 5 means the stack would be too tall.
                if (tablero[i, j] >= 5) {
                    // The count is raised before moverPieza because moverPieza refuses a type at 0
                    // and lowers the count on success; the pair removes the trial piece and leaves
                    // piezas where it started.
                    piezas[p]++;
                    moverPieza(p, f, c);
                    return 0;
                }
            }
        }
        piezas[p]++;
        moverPieza(p, f, c);
        return 1;
    }
    
    //Comprobara todas las posiciones de las piezas siguientes a la que se quiere meter en el tablero
    //y si llega a casos en el que no se pueden meter más piezas devuelve false para que comprueba devuelta la pieza
    public bool jugadaPosible(int p, int f, int c, int difi) {
        // crear holds only the trial piece, posiciones collects one type's removable positions at
        // a time, and figuras counts per cell how many of the three types can be removed over it,
        // from 0 to 3.
        int[,] crear = new int[tamanyo, tamanyo];
        int[,] posiciones = new int[tamanyo, tamanyo];
        int[,] figuras = new int[tamanyo, tamanyo];
        anyadirPieza(crear, p, f, c);
        // The trial piece goes onto the real board so the removal probes below take it into
        // account.
        anyadirPieza(tablero, p, f, c);
        for(int i = 0; i < tamanyo; i++) {
            for(int j = 0; j < tamanyo; j++) {
                // Too tall: undo with moverPieza, which needs piezas[p] nonzero; in the callers
                // shown the count already includes this piece. maxCont is left unchanged on this
                // path.
                if(tablero[i, j] >= 5) {
                    moverPieza(p, f, c);
                    piezas[p]++;
                    return false;
                }
            }
        }
        // Each successful removal of pieza1 is re-added to tablero at once with its count
        // restored, so the scan always sees the same board; the position is also stamped onto
        // posiciones.
        for (int i = 0; i < tamanyo; i++) {
            for (int j = 0; j < tamanyo; j++) {
                if (moverPieza(pieza1, i, j)) {
                    anyadirPieza(tablero, pieza1, i, j);
                    anyadirPieza(posiciones, pieza1, i, j);
                    piezas[pieza1]++;
                }
            }
        }
        // Folds pieza1's positions into figuras as at most 1 per cell, however many positions
        // overlap it, and clears posiciones for the next type.
        for (int i = 0; i < tamanyo; i++) {
            for (int j = 0; j < tamanyo; j++) {
                if(posiciones[i,j] != 0) {
                    figuras[i, j]++;
                    posiciones[i, j] = 0;
                }
            }
        }
        // Same probe for pieza2.
        for (int i = 0; i < tamanyo; i++) {
            for (int j = 0; j < tamanyo; j++) {
                if (moverPieza(pieza2, i, j)) {
                    anyadirPieza(tablero, pieza2, i, j);
                    anyadirPieza(posiciones, pieza2, i, j);
                    piezas[pieza2]++;
                }
            }
        }
        for (int i = 0; i < tamanyo; i++) {
            for (int j = 0; j < tamanyo; j++) {
                if (posiciones[i, j] != 0) {
                    figuras[i, j]++;
                    posiciones[i, j] = 0;
                }
            }
        }
        // Same probe for pieza3.
        for (int i = 0; i < tamanyo; i++) {
            for (int j = 0; j < tamanyo; j++) {
                if (moverPieza(pieza3, i, j)) {
                    anyadirPieza(tablero, pieza3, i, j);
                    anyadirPieza(posiciones, pieza3, i, j);
                    piezas[pieza3]++;
                }
            }
        }
        // The trial piece is lifted here; pieza3's positions were already collected, so doing this
        // undo before the fold below does not change figuras.
        moverPieza(p, f, c);
        piezas[p]++;
        for (int i = 0; i < tamanyo; i++) {
            for (int j = 0; j < tamanyo; j++) {
                if (posiciones[i, j] != 0) {
                    figuras[i, j]++;
                    posiciones[i, j] = 0;
                }
            }
        }
        // difi 1 also scores the whole board: cont is the number of cells that exactly one type
        // can clear.
        if(difi == 1) {
            int cont = 0;
            for (int i = 0; i < tamanyo; i++) {
                for (int j = 0; j < tamanyo; j++) {
                    // Counts over every cell of the board, not only those under the trial piece.
                    if (figuras[i, j] == 1) {
                        cont++;
                    }
                }
            }
            for (int i = 0; i < tamanyo; i++) {
                for (int j = 0; j < tamanyo; j++) {
                    // crear equal to figuras at 1 means a trial cell clearable by exactly one
                    // type. Example: with maxCont reset to 90, an anchor scoring 6 passes and sets
                    // maxCont to 6; a later anchor scoring 8 fails even with such a cell, while
                    // one scoring 5 passes and sets 5.
                    if (crear[i, j] == 1 && crear[i, j] == figuras[i, j] && cont <= maxCont) {
                        maxCont = cont;
                        return true;
                    }
                }
            }
        }
        else {
            // Other difi values accept when any cell of the trial piece can be cleared by exactly
            // one of the three types, with no limit on cont.
            for (int i = 0; i < tamanyo; i++) {
                for (int j = 0; j < tamanyo; j++) {
                    if (crear[i, j] == 1 && crear[i, j] == figuras[i, j]) {
                        return true;
                    }
                }
            }
        }
        // No cell of the trial piece is cleared by exactly one type.
        return false;
    }

    /// <summary>
    /// Adds 1 to the four cells of type pieza anchored at (x, y) in tab with no bounds check, so
    /// callers must use an anchor within that type's range. Types outside 0 to 14 add nothing.
    /// moverPieza reverses each case on tablero.
    /// </summary>
    public void anyadirPieza(int [,] tab, int pieza, int x, int y) {
        switch (pieza) {
            case 0:
                // Type 0: the anchor and the cells above, left and above-left, a 2 by 2 block.
                tab[x, y]++; tab[x - 1, y]++; tab[x, y - 1]++; tab[x - 1, y - 1]++;
                break;
            case 1:
                // Type 1: the anchor and the three cells above it in one column.
                tab[x, y]++; tab[x - 1, y]++; tab[x - 2, y]++; tab[x - 3, y]++;
                break;
            case 2:
                // Type 2: the anchor and the three cells left of it in one row.
                tab[x, y]++; tab[x, y - 1]++; tab[x, y - 2]++; tab[x, y - 3]++;
                break;
            case 3:
                tab[x, y]++; tab[x, y - 1]++; tab[x - 1, y - 1]+=1; tab[x - 1, y - 2]+=1;
                break;
            case 4:
                // Types 4, 5, 8 and 13 reach below the anchor row, which is why their anchor
                // ranges stop before the last row or rows.
                tab[x, y]++; tab[x - 1, y]++; tab[x, y - 1]++; tab[x + 1, y - 1]++;
                break;
            case 5:
                tab[x, y]++; tab[x, y - 1]++; tab[x + 1, y - 1]++; tab[x + 1, y - 2]+=1;
                break;
            case 6:
                tab[x, y]++; tab[x - 1, y]++; tab[x - 1, y - 1]+=1; tab[x - 2, y - 1]+=1;
                break;
            case 7:
                tab[x, y]++; tab[x, y - 1]++; tab[x - 1, y - 1]+=1; tab[x - 2, y - 1]+=1;
                break;
            case 8:
                tab[x, y]++; tab[x, y - 1]++; tab[x, y - 2]++; tab[x + 1, y - 2]+=1;
                break;
            case 9:
                tab[x, y]++; tab[x - 1, y]++; tab[x - 2, y]++; tab[x - 2, y - 1]+=1;
                break;
            case 10:
                tab[x, y]++; tab[x - 1, y]++; tab[x, y - 1]++; tab[x, y - 2]++;
                break;
            case 11:
                tab[x, y]++; tab[x, y - 1]++; tab[x - 1, y]++; tab[x - 2, y]++;
                break;
            case 12:
                tab[x, y]++; tab[x, y - 1]++; tab[x, y - 2]++; tab[x - 1, y - 2]+=1;
                break;
            case 13:
                tab[x, y]++; tab[x, y - 1]++; tab[x + 1, y - 1]++; tab[x + 2, y - 1]++;
                break;
            case 14:
                tab[x, y]++; tab[x - 1, y]++; tab[x - 1, y - 1]+=1; tab[x - 1, y - 2]+=1;
                break;
        }
    }

    //--------------------------------- Get/Set---------------------------

    public int[,] getMatriz() {
        // Returns a new copy, so callers can change it without touching tablero.
        int[,] matrizRet = new int[tamanyo, tamanyo];
        for(int i = 0; i < tamanyo; i++) {
            for(int j = 0; j < tamanyo; j++) {
                matrizRet[i, j] = tablero[i, j];
            }
        }
        return matrizRet;
    }

    /// <summary>
    /// Returns a copy of the 15 counts.
    /// </summary>
    public int[] getPiezas() {
        int[] vectorRet = new int[15];
        for(int i = 0; i < 15; i++) {
            vectorRet[i] = piezas[i];
        }
        return vectorRet;
    }

    public int getFig1() { return pieza1; }

    public int getFig2() { return pieza2; }

    public int getFig3() { return pieza3; }

    public int getTamanyo() { return tamanyo; }

    /// <summary>
    /// The count for one type as text.
    /// </summary>
    public string getCant(int piez) { return piezas[piez].ToString(); }

    public int getCantInt(int piez) { return piezas[piez]; }

    /// <summary>
    /// Total pieces still to remove, summed over all types.
    /// </summary>
    public int getCantPiezas() { int cont = 0;
        for(int i = 0; i < piezas.Length; i++) {
            cont += piezas[i];
        }
        return cont;
    }

    //--------------------- Para jugar normal-------------------------------

    public bool moverPieza(int figAct, int f, int c) {
        // Removes one piece of type figAct anchored at (f, c): if its count is above 0 and all
        // four covered cells are occupied, each cell and the count drop by 1 and true is returned;
        // otherwise nothing changes and false is returned. f and c must be valid indices, because
        // tablero[f, c] is read before the per-type bounds.
        bool mueve = false;
        if(piezas[figAct] != 0 && tablero[f, c] != 0) {
            switch (figAct) {
                case 0:
                    // Bounds come before the other cell reads, so the && chain never indexes off
                    // the board.
                    if (f >= 1 && f < tamanyo && c >= 1 && c < tamanyo
                        && tablero[f - 1, c] != 0 && tablero[f, c - 1] != 0
                        && tablero[f - 1, c - 1] != 0) {
                        tablero[f, c]--;
                        tablero[f - 1, c]--;
                        tablero[f, c - 1]--;
                        tablero[f - 1, c - 1]--;
                        // Lowering the count here is what lets a probe followed by anyadirPieza
                        // and a count increment restore the exact starting state.
                        piezas[figAct] -= 1;
                        mueve = true;
                    }
                    break;
                case 1:
                    if (f >= 3 && f < tamanyo && c >= 0 && c < tamanyo
                        && tablero[f - 1, c] != 0 && tablero[f - 2, c] != 0
                        && tablero[f - 3, c] != 0) {
                        tablero[f, c]--;
                        tablero[f - 1, c]--;
                        tablero[f - 2, c]--;
                        tablero[f - 3, c]--;
                        piezas[figAct] -= 1;
                        mueve = true;
                    }
                    break;
                case 2:
                    if (f >= 0 && f < tamanyo && c >= 3 && c < tamanyo
                        && tablero[f, c - 1] != 0 && tablero[f, c - 2] != 0
                        && tablero[f, c - 3] != 0) {
                        tablero[f, c]--;
                        tablero[f, c - 1]--;
                        tablero[f, c - 2]--;
                        tablero[f, c - 3]--;
                        piezas[figAct] -= 1;
                        mueve = true;
                    }
                    break;
                case 3:
                    if (f >= 1 && f < tamanyo && c >= 2 && c < tamanyo
                        && tablero[f, c - 1] != 0 && tablero[f - 1, c - 1] != 0
                        && tablero[f - 1, c - 2] != 0) {
                        tablero[f, c]--;
                        tablero[f, c - 1]--;
                        tablero[f - 1, c - 1]-=1;
                        tablero[f - 1, c - 2]-=1;
                        piezas[figAct] -= 1;
                        mueve = true;
                    }
                    break;
                case 4:
                    if (f >= 1 && f < tamanyo - 1 && c >= 1 && c < tamanyo
                        && tablero[f - 1, c] != 0 && tablero[f, c - 1] != 0
                        && tablero[f + 1, c - 1] != 0) {
                        tablero[f, c]--;
                        tablero[f - 1, c]--;
                        tablero[f, c - 1]--;
                        tablero[f + 1, c - 1]--;
                        piezas[figAct] -= 1;
                        mueve = true;
                    }
                    break;
                case 5:
                    if (f >= 0 && f < tamanyo - 1 && c >= 2 && c < tamanyo
                        && tablero[f, c - 1] != 0 && tablero[f + 1, c - 1] != 0
                        && tablero[f + 1, c - 2] != 0) {
                        tablero[f, c]--;
                        tablero[f, c - 1]--;
                        tablero[f + 1, c - 1]--;
                        tablero[f + 1, c - 2]-=1;
                        piezas[figAct] -= 1;
                        mueve = true;
                    }
                    break;
                case 6:
                    if (f >= 2 && f < tamanyo && c >= 1 && c < tamanyo
                        && tablero[f - 1, c] != 0 && tablero[f - 1, c - 1] != 0
                        && tablero[f - 2, c - 1] != 0) {
                        tablero[f, c]--;
                        tablero[f - 1, c]--;
                        tablero[f - 1, c - 1]-=1;
                        tablero[f - 2, c - 1]-=1;
                        piezas[figAct] -= 1; 
                        mueve = true;
                    }
                    break;
                case 7:
                    if (f >= 2 && f < tamanyo && c >= 1 && c < tamanyo
                        && tablero[f, c - 1] != 0 && tablero[f - 1, c - 1] != 0
                        && tablero[f - 2, c - 1] != 0) {
                        tablero[f, c]--;
                        tablero[f, c - 1]--;
                        tablero[f - 1, c - 1]-=1;
                        tablero[f - 2, c - 1]-=1;
                        piezas[figAct] -= 1;
                        mueve = true;
                    }
                    break;
                case 8:
                    if (f >= 0 && f < tamanyo - 1 && c >= 2 && c < tamanyo
                        && tablero[f, c - 1] != 0 && tablero[f, c - 2] != 0
                        && tablero[f + 1, c - 2] != 0) {
                        tablero[f, c]--;
                        tablero[f, c - 1]--;
                        tablero[f, c - 2]--;
                        tablero[f + 1, c - 2]-=1;
                        piezas[figAct] -= 1;
                        mueve = true;
                    }
                    break;
                case 9:
                    if (f >= 2 && f < tamanyo && c >= 1 && c < tamanyo
                        && tablero[f - 1, c] != 0 && tablero[f - 2, c] != 0
                        && tablero[f - 2, c - 1] != 0) {
                        tablero[f, c]--;
                        tablero[f - 1, c]--;
                        tablero[f - 2, c]--;
                        tablero[f - 2, c - 1]-=1;
                        piezas[figAct] -= 1;
                        mueve = true;
                    }
                    break;
                case 10:
                    if (f >= 1 && f < tamanyo && c >= 2 && c < tamanyo
                        && tablero[f - 1, c] != 0 && tablero[f, c - 1] != 0
                        && tablero[f, c - 2] != 0) {
                        tablero[f, c]--;
                        tablero[f - 1, c]--;
                        tablero[f, c - 1]--;
                        tablero[f, c - 2]--;
                        piezas[figAct] -= 1;
                        mueve = true;
                    }
                    break;
                case 11:
                    if (f >= 2 && f < tamanyo && c >= 1 && c < tamanyo
                        && tablero[f, c - 1] != 0 && tablero[f - 1, c] != 0
                        && tablero[f - 2, c] != 0) {
                        tablero[f, c]--;
                        tablero[f, c - 1]--;
                        tablero[f - 1, c]--;
                        tablero[f - 2, c]--;
                        piezas[figAct] -= 1;
                        mueve = true;
                    }
                    break;
                case 12:
                    if (f >= 1 && f < tamanyo && c >= 2 && c < tamanyo
                        && tablero[f, c - 1] != 0 && tablero[f, c - 2] != 0
                        && tablero[f - 1, c - 2] != 0) {
                        tablero[f, c]--;
                        tablero[f, c - 1]--;
                        tablero[f, c - 2]--;
                        tablero[f - 1, c - 2]-=1;
                        piezas[figAct] -= 1;
                        mueve = true;
                    }
                    break;
                case 13:
                    if (f >= 0 && f < tamanyo - 2 && c >= 1 && c < tamanyo
                        && tablero[f, c - 1] != 0 && tablero[f + 1, c - 1] != 0
                        && tablero[f + 2, c - 1] != 0) {
                        tablero[f, c]--;
                        tablero[f, c - 1]--;
                        tablero[f + 1, c - 1]--;
                        tablero[f + 2, c - 1]--;
                        piezas[figAct] -= 1;
                        mueve = true;
                    }
                    break;
                case 14:
                    if (f >= 1 && f < tamanyo && c >= 2 && c < tamanyo
                        && tablero[f - 1, c] != 0 && tablero[f - 1, c - 1] != 0
                        && tablero[f - 1, c - 2] != 0) {
                        tablero[f, c]--;
                        tablero[f - 1, c]--;
                        tablero[f - 1, c - 1]-=1;
                        tablero[f - 1, c - 2]-=1;
                        piezas[figAct] -= 1;
                        mueve = true;
                    }
                    break;
            }
        }
        return mueve;
    }

    /// <summary>
    /// Returns true if any cell of the two boards differs; counts and types are not compared.
    /// listaPartida's board must be at least tamanyo on each side.
    /// </summary>
    public bool distinta(Partida listaPartida) {
        int[,] matriz1 = this.getMatriz();
        int[,] matriz2 = listaPartida.getMatriz();
        bool dist = false;
        for (int i = 0; i < tamanyo; i++) {
            for (int j = 0; j < tamanyo; j++) {
                if (matriz1[i, j] != matriz2[i, j]) {
                    dist = true;
                }
            }
        }
        return dist;
    }

    /// <summary>
    /// Clears the board and all 15 counts; the three chosen types are kept.
    /// </summary>
    public void vaciarTablero() {
        for (int i = 0; i < tamanyo; i++) {
            for (int j = 0; j < tamanyo; j++) {
                tablero[i, j] = 0;
            }
        }
        for (int i = 0; i < 15; i++) {
            piezas[i] = 0;
        }
    }
}
