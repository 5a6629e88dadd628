-- 本程序自己的数据库(SQLite),每次启动时执行
create table if not exists filebackuplog(
    id integer primary key autoincrement,
    filename text,
    frompath text,
    thepath text,
    createtime text default (datetime('now','localtime'))
);

create table if not exists timingbackup(
    Id integer primary key autoincrement,
    DbType integer not null,
    DBName text not null,
    Command text not null,
    State integer not null default 0,
    IsBackUp integer not null default 0,
    BackUpType integer not null,
    ExecTime text not null
);

create table if not exists admin(
    id integer primary key autoincrement,
    username text not null unique,
    password text not null
);

-- 默认管理员 admin,密码 knight@123(以CustomAlgorithm加密)
insert or ignore into admin(username,password) values('admin','7knight@123');

create table if not exists mysqlconfig(
    id integer primary key autoincrement,
    server text not null,
    username text not null,
    password text,
    port integer not null,
    name text
);
