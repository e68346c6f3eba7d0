-- Save database: schema and seed data. SQLiteQueriesClass runs this file once, when the database
-- file does not exist yet under Application.persistentDataPath.

-- Troops: the name is both the map bar's object name (BarScript) and the Resources sprite name
-- (RequerimentsScript). desbloqueado is 1 or 0.
CREATE TABLE Personajes (
	id INTEGER PRIMARY KEY,
	nombre TEXT NOT NULL UNIQUE,
	costo INTEGER NOT NULL,
	cantidad INTEGER NOT NULL,
	almacenamiento INTEGER NOT NULL,
	desbloqueado INTEGER NOT NULL
);

INSERT INTO Personajes (id, nombre, costo, cantidad, almacenamiento, desbloqueado) VALUES (1, 'soldier', 10, 5, 10, 1);
INSERT INTO Personajes (id, nombre, costo, cantidad, almacenamiento, desbloqueado) VALUES (2, 'archer', 20, 3, 10, 1);
INSERT INTO Personajes (id, nombre, costo, cantidad, almacenamiento, desbloqueado) VALUES (3, 'fauno', 30, 1, 8, 1);
INSERT INTO Personajes (id, nombre, costo, cantidad, almacenamiento, desbloqueado) VALUES (4, 'goblin', 40, 4, 4, 1);
INSERT INTO Personajes (id, nombre, costo, cantidad, almacenamiento, desbloqueado) VALUES (5, 'spider', 50, 0, 5, 0);
-- RequerimentsScript keys its list by name and has a layout for six, so a six-troop level needs a
-- sixth name; this one has no production bar on the map.
INSERT INTO Personajes (id, nombre, costo, cantidad, almacenamiento, desbloqueado) VALUES (6, 'knight', 60, 0, 5, 0);

-- Power-ups, by the names Store asks for.
CREATE TABLE Poderes (
	nombre TEXT PRIMARY KEY,
	cantidad INTEGER NOT NULL
);

INSERT INTO Poderes (nombre, cantidad) VALUES ('Freeze', 3);
INSERT INTO Poderes (nombre, cantidad) VALUES ('Destroy', 3);
INSERT INTO Poderes (nombre, cantidad) VALUES ('Swap', 2);
INSERT INTO Poderes (nombre, cantidad) VALUES ('Reverse', 2);
INSERT INTO Poderes (nombre, cantidad) VALUES ('Slow', 1);
INSERT INTO Poderes (nombre, cantidad) VALUES ('Comodin', 1);

-- Troops each level needs before it can be played. Level 1 needs none; levels 2 to 7 need one to
-- six kinds, one for each layout of RequerimentsScript.
CREATE TABLE Requerimientos (
	id INTEGER PRIMARY KEY,
	nivel INTEGER NOT NULL,
	personaje TEXT NOT NULL,
	cantidad INTEGER NOT NULL
);

INSERT INTO Requerimientos (nivel, personaje, cantidad) VALUES (2, 'soldier', 2);

INSERT INTO Requerimientos (nivel, personaje, cantidad) VALUES (3, 'soldier', 2);
INSERT INTO Requerimientos (nivel, personaje, cantidad) VALUES (3, 'archer', 1);

INSERT INTO Requerimientos (nivel, personaje, cantidad) VALUES (4, 'soldier', 3);
INSERT INTO Requerimientos (nivel, personaje, cantidad) VALUES (4, 'archer', 2);
INSERT INTO Requerimientos (nivel, personaje, cantidad) VALUES (4, 'fauno', 1);

INSERT INTO Requerimientos (nivel, personaje, cantidad) VALUES (5, 'soldier', 3);
INSERT INTO Requerimientos (nivel, personaje, cantidad) VALUES (5, 'archer', 2);
INSERT INTO Requerimientos (nivel, personaje, cantidad) VALUES (5, 'fauno', 1);
INSERT INTO Requerimientos (nivel, personaje, cantidad) VALUES (5, 'goblin', 1);

INSERT INTO Requerimientos (nivel, personaje, cantidad) VALUES (6, 'soldier', 3);
INSERT INTO Requerimientos (nivel, personaje, cantidad) VALUES (6, 'archer', 2);
INSERT INTO Requerimientos (nivel, personaje, cantidad) VALUES (6, 'fauno', 1);
INSERT INTO Requerimientos (nivel, personaje, cantidad) VALUES (6, 'goblin', 1);
INSERT INTO Requerimientos (nivel, personaje, cantidad) VALUES (6, 'spider', 1);

INSERT INTO Requerimientos (nivel, personaje, cantidad) VALUES (7, 'soldier', 4);
INSERT INTO Requerimientos (nivel, personaje, cantidad) VALUES (7, 'archer', 3);
INSERT INTO Requerimientos (nivel, personaje, cantidad) VALUES (7, 'fauno', 2);
INSERT INTO Requerimientos (nivel, personaje, cantidad) VALUES (7, 'goblin', 2);
INSERT INTO Requerimientos (nivel, personaje, cantidad) VALUES (7, 'spider', 1);
INSERT INTO Requerimientos (nivel, personaje, cantidad) VALUES (7, 'knight', 1);

-- Status of each level that has one. TowerControll.Start stores 6 for the level it starts.
CREATE TABLE Niveles (
	nivel INTEGER PRIMARY KEY,
	estado INTEGER NOT NULL
);

-- Versions recorded by VersionDB.
CREATE TABLE Versiones (
	id INTEGER PRIMARY KEY,
	version TEXT NOT NULL
);
