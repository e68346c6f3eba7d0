using UnityEngine;
using System.Collections.Generic;
using System.IO;
using Mono.Data.Sqlite;

/// <summary>
/// Queries on the save database, a file under Application.persistentDataPath. The file is made on
/// first use from Database.sql, shipped beside the game's build. The path is read again on every
/// call.
/// </summary>
public class SQLiteQueriesClass {

	static SqliteConnection abrirConexion () {
		string ruta = Path.Combine (Application.persistentDataPath, "game.db");
		bool nueva = !File.Exists (ruta);
		if (nueva) {
			Directory.CreateDirectory (Application.persistentDataPath);
		}
		SqliteConnection conexion = new SqliteConnection ("URI=file:" + ruta);
		conexion.Open ();
		if (nueva) {
			SqliteCommand crear = conexion.CreateCommand ();
			crear.CommandText = File.ReadAllText (Path.Combine (System.AppContext.BaseDirectory, "Database.sql"));
			crear.ExecuteNonQuery ();
			crear.Dispose ();
		}
		return conexion;
	}

	// Runs a query with one parameter and returns the first column of its first row as an int, or
	// 0 when there is no row.
	static int leerEntero (string consulta, string parametro, object valor) {
		int resultado = 0;
		SqliteConnection conexion = abrirConexion ();
		SqliteCommand comando = conexion.CreateCommand ();
		comando.CommandText = consulta;
		comando.Parameters.AddWithValue (parametro, valor);
		SqliteDataReader lector = comando.ExecuteReader ();
		if (lector.Read ()) {
			resultado = lector.GetInt32 (0);
		}
		lector.Close ();
		comando.Dispose ();
		conexion.Close ();
		return resultado;
	}

	static void ejecutar (string consulta, string parametro1, object valor1, string parametro2, object valor2) {
		SqliteConnection conexion = abrirConexion ();
		SqliteCommand comando = conexion.CreateCommand ();
		comando.CommandText = consulta;
		comando.Parameters.AddWithValue (parametro1, valor1);
		if (parametro2 != null) {
			comando.Parameters.AddWithValue (parametro2, valor2);
		}
		comando.ExecuteNonQuery ();
		comando.Dispose ();
		conexion.Close ();
	}

	public static void insertaVersion (string version) {
		ejecutar ("INSERT INTO Versiones (version) VALUES (@version)", "@version", version, null, null);
	}

	public static int getCantChars (string nombre) {
		return leerEntero ("SELECT cantidad FROM Personajes WHERE nombre = @nombre", "@nombre", nombre);
	}

	public static int getCostoChar (string nombre) {
		return leerEntero ("SELECT costo FROM Personajes WHERE nombre = @nombre", "@nombre", nombre);
	}

	public static int getMaxStorage (string nombre) {
		return leerEntero ("SELECT almacenamiento FROM Personajes WHERE nombre = @nombre", "@nombre", nombre);
	}

	// 1 when the troop is unlocked, else 0.
	public static int isUnlocked (string nombre) {
		return leerEntero ("SELECT desbloqueado FROM Personajes WHERE nombre = @nombre", "@nombre", nombre);
	}

	// Stores cantidad as the troop's owned count.
	public static void setChar (string nombre, int cantidad) {
		ejecutar ("UPDATE Personajes SET cantidad = @cantidad WHERE nombre = @nombre", "@cantidad", cantidad, "@nombre", nombre);
	}

	public static int getPower (string nombre) {
		return leerEntero ("SELECT cantidad FROM Poderes WHERE nombre = @nombre", "@nombre", nombre);
	}

	// The troops the level needs and how many of each, in the order they were listed; empty when
	// it needs none.
	public static Dictionary<string,int> getRequeriments (int nivel) {
		Dictionary<string,int> personajes = new Dictionary<string,int> ();
		SqliteConnection conexion = abrirConexion ();
		SqliteCommand comando = conexion.CreateCommand ();
		comando.CommandText = "SELECT personaje, cantidad FROM Requerimientos WHERE nivel = @nivel ORDER BY id";
		comando.Parameters.AddWithValue ("@nivel", nivel);
		SqliteDataReader lector = comando.ExecuteReader ();
		while (lector.Read ()) {
			personajes.Add (lector.GetString (0), lector.GetInt32 (1));
		}
		lector.Close ();
		comando.Dispose ();
		conexion.Close ();
		return personajes;
	}

	public static void setStatusLevel (int estado, int nivel) {
		ejecutar ("INSERT OR REPLACE INTO Niveles (nivel, estado) VALUES (@nivel, @estado)", "@nivel", nivel, "@estado", estado);
	}

	// 1 once the level has been played (TowerControll.Start stores status 6 for it), else 0.
	public static int getFinishedLevel (int nivel) {
		return leerEntero ("SELECT COUNT(*) FROM Niveles WHERE nivel = @nivel AND estado = 6", "@nivel", nivel);
	}

	// The highest level played so far, or 0 while none has been.
	public static int GetmapPosition () {
		return leerEntero ("SELECT IFNULL(MAX(nivel), 0) FROM Niveles WHERE estado = @estado", "@estado", 6);
	}
}
