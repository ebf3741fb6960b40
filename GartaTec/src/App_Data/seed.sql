-- Seed rows; the start script sets @webroot to the web root (GartaTec/src).
INSERT INTO panelsettings (name, value) VALUES
 ('sitename', 'GartaTec Panel'), ('InitialSetup', 'false'), ('HTTPSRedirection', 'false'), ('HTTPSSitePort', '443'),
 ('ResponsiveSite', 'true'), ('SessionIPBlacklist', ''), ('RENVENIXPresentationMode', 'panel'),
 ('forum', 'Enabled'), ('mode', 'admin'), ('web_address', 'panel@localhost'), ('CaptchaOn', '0'), ('test_mode', '0'),
 ('domain2fa', ''), ('maxprocesses', '2'), ('serverstatus', 'idle'), ('mcip', '0'),
 ('dbdir', CONCAT(@webroot, '/App_Data/panel.db')), ('configdir', CONCAT(@webroot, '/App_Data/configs'));
-- admin / admin-pass, player / player-pass
INSERT INTO users (user_id, username, salt, hash, admin, email, timezone, access_level, sqlauth) VALUES
 (1, 'admin', 'c2FsdC1hZG1pbi0wMDAwMQ==', 'Ne0SSinVAKve9cDXuwIAREYb3b5Q1VZStJ2+Q0C6/o4=', 'Yes', 'admin@localhost', 'UTC', 108, '1'),
 (2, 'player', 'c2FsdC1wbGF5ZXItMDAwMQ==', 'RPiOEoZ2e7CLwMomdSwT+5ARn4ziDnxXTfpxS0COdqk=', 'No', 'player@localhost', 'UTC', 0, '0');
INSERT INTO characters (CID, myCID, access_level) VALUES ('admin@localhost', 'admin@localhost', 108), ('player@localhost', 'player@localhost', 0);
INSERT INTO accounts (email, isActive) VALUES ('admin@localhost', 'true'), ('player@localhost', 'true');
INSERT INTO supportcats (tCat, active) VALUES ('Billing', 'true'), ('Server down', 'true');
INSERT INTO settings (hash, sName, owner) VALUES ('1', 'Alpha on %porta%', 'player@localhost');
INSERT INTO configuration (contactinfo, security, info) VALUES ('support@localhost', 'specified_email', ''),
 ('Support answers within a day.\nUrgent: open a ticket.', '', 'text');
INSERT INTO serverdefs (ID, name, type) VALUES (1, 'Main host', 'minecraft'), (2, 'Backup host', 'minecraft');
INSERT INTO configs (ID, name, sdef, type) VALUES (1, 'Vanilla', 1, 'minecraft'), (2, 'Modded', 1, 'minecraft');
INSERT INTO categories (ID, sdef) VALUES (1, 1), (2, 1);
INSERT INTO gameservices (route) VALUES ('eu-west'), ('us-east');
INSERT INTO servers (ID, value, verdesc, path, hash, Info, Status, UserID, IP, IP2, useroption, server, useruid, lastact, serverip, porta, url, xpath, maxplayers, players, sdef, cfg) VALUES
 (1, 'Alpha on %porta%', 'v1.2', CONCAT(@webroot, '/App_Data/servers/1'), '213', 'Survival', 'online', 2, '127.0.0.1', '', 5, 'local', 'alpha', '1', '0', '25565', '', '', 20, 3, 1, 1),
 (2, 'Beta', 'v1.3', CONCAT(@webroot, '/App_Data/servers/2'), '', 'Creative', 'offline', 2, '127.0.0.1', '', 0, 'local', 'beta', '1', '0', '25566', '', '', 10, 0, 1, 1);
INSERT INTO _global_variables (_uni_pk, _uni_sn, _uni_nm, _uni_lc) VALUES (1, 'alpha', 'Alpha on %porta%', 'Main host'), (2, 'beta', 'Beta', 'Main host');
INSERT INTO mapleversions (ID, verdesc) VALUES (1, 'Client 1.2');
INSERT INTO queue (time, serverid, userid, job, arg1, arg2, status, result) VALUES
 (1700000000, 1, '2', 0, '1', '1', 2, 'installed'), (1700000100, 2, '2', 1, '1', '2', 4, 'copy failed\nno such folder');
INSERT INTO top10 (word, searchcount, IP) VALUES ('alpha', 4, '127.0.0.1');
INSERT INTO glbdata (Name, Desc_, BinaryValue) VALUES ('jdk', 'Java runtime', '17.0.2');
INSERT INTO gametypes (Name, Nicename) VALUES ('mc', 'Minecraft'), ('ts', 'TeamSpeak');
