using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;
using Stores;

public class Test : MonoBehaviour {

	// Use this for initialization
	void Start () {
		desarrollo();
		Coordinates();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Builds the binary digits of entrada by prepending remainders, so 99 prints 1100011.
	/// </summary>
	public void desarrollo(){
		string estadoFinal = string.Empty;
		int estado;
		int entrada = 99;

		while(entrada > 0){

			estado = entrada % 2;
			entrada = entrada / 2;
		
			estadoFinal = estado.ToString () + estadoFinal;
		}
			
		print (estadoFinal);
	}

	public static void Coordinates(){
		print ("Determinar coordenadas de un punto");//en desarrollo

		int numTotalObjetos=12;
		int radioOrbita = 0;

		int radioAndanza = 0;

		int posicion = numTotalObjetos;			//Posición descendente de la torre


		if (posicion == 0) {							//Determina el centro
			
			print("{0,0}");
		}
		else{

			// Ring r holds 8r cells and ends at 8*(1+...+r). The loop stops at the first ring
			// reaching posicion. For 12, ring 1 ends at 8 and ring 2 at 24, so the radius is 2.
			while (posicion > radioAndanza * 8) {				//Compara para saber que radio debe tener el ciclo
				radioOrbita++;
				radioAndanza += radioOrbita;
			}
		}


	
		int size=radioOrbita;			//radio original
		radioAndanza -= radioOrbita;	//resta la posición del radio al radio de la posición

		// First index on the ring. For 12 this is 8*1+1 = 9, and the first walk reaches 12 at
		// explorar 2.
		int norte = radioAndanza * 8 + 1 ;
		int esteY = size;
		int explorar = size * -1 + 1;

		bool encontrado = false;		//si ya encontramos

		for (; explorar <= size; explorar++) {				//derecha lineax++
			if (norte == posicion) {
				encontrado = true;
				break;
			} else {
				norte++;
			}

		}

		if (encontrado==false) {	//avanza norte
			norte--;
			explorar--;

			for (; esteY >= -size; esteY--) {				//refiere a Y
				if (norte == posicion) {
					encontrado = true;
					break;
				} else {
					norte++;
				}

			}
		}
		if (encontrado==false) {
			norte-=1;
			esteY++;

			for (; explorar >= -size; explorar--) {			//derecha lineax--
				if (norte == posicion) {
					encontrado = true;
					break;
				} else {
					norte++;
				}

			}

		}

	
		if (encontrado==false) {
			norte-=1;
			explorar++;

			for (; esteY <= size; esteY++) {		//Ultima Y++
				if (norte == posicion) {
					encontrado = true;
					break;
				} else {
					norte++;
				}

			}
		}

		// esteY is printed as x and explorar as y, so posicion 12 prints x2y2.
		print ( "x"+esteY+"y"+explorar);

		print ("Presionar cualquier tecla vovler al menu");
		print ("");
	}


}
