-- Tables of Infra.Typy.TKurs. Kursy's columns stand in the order that TKurs.Zapisz inserts them.
CREATE TABLE IF NOT EXISTS Banki (
  Bank VARCHAR(50) NOT NULL PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Waluty (
  Waluta CHAR(3) NOT NULL PRIMARY KEY,
  Przelicznik INT NOT NULL
);

CREATE TABLE IF NOT EXISTS Kursy (
  Data DATETIME NOT NULL,
  Bank VARCHAR(50) NOT NULL,
  Typ CHAR(1) NOT NULL,
  Waluta CHAR(3) NOT NULL,
  Wartosc DECIMAL(19,4) NOT NULL,
  Hash VARBINARY(16) NOT NULL
);
