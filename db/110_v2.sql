-- V2 services.

-- SQL Server's collation compared tags without regard to case: AddItemImage deletes Tag = 'Image' and
-- inserts 'image'.
CREATE COLLATION mm.nocase (provider = icu, locale = 'und-u-ks-level2', deterministic = false);
ALTER TABLE mm.itemmastertags ALTER COLUMN tag TYPE text COLLATE mm.nocase;
