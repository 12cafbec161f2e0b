CREATE TABLE TestingPerson (id INTEGER PRIMARY KEY, name TEXT);
CREATE TABLE TestingPhone (id INTEGER PRIMARY KEY, number TEXT, testingPerson INTEGER);
