-- The schemas of the areas; every later file creates its objects in these.
CREATE SCHEMA bs;
CREATE SCHEMA mm;
CREATE SCHEMA st;
CREATE SCHEMA pp;
CREATE SCHEMA pp2;
CREATE SCHEMA qm;
CREATE SCHEMA sd;
CREATE SCHEMA pm;
CREATE SCHEMA base;
CREATE SCHEMA system;
CREATE SCHEMA dbo;
