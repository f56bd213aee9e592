-- The WEBADMIN database: the subject categories and the mails between a client and the admin side.
CREATE TABLE SubCategory (
    nSubCategoryId INTEGER PRIMARY KEY,
    sSubCategoryName TEXT NOT NULL
);
INSERT INTO SubCategory (sSubCategoryName) VALUES ('Account'), ('Orders and Trades'), ('Funds Transfer'), ('Other');
-- sFlag: 'I' a mail from the admin side in the client's inbox, 'S' a mail that the client sent.
-- nReplyToId: the mail that a client's reply answers.
CREATE TABLE ClientMail (
    nMsgId INTEGER PRIMARY KEY,
    sFlag TEXT NOT NULL,
    sClientId TEXT NOT NULL,
    sGroupId TEXT,
    sClientName TEXT,
    sAdminName TEXT NOT NULL,
    nSubCategoryId INTEGER NOT NULL REFERENCES SubCategory,
    sContent TEXT NOT NULL,
    dSentDate DATETIME NOT NULL,
    nReplyToId INTEGER
);
