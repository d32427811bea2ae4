-- The tables that the e-BRC forms read and write (PostgreSQL; unquoted names fold to lower case).
create table if not exists SalesTable (
    ID text primary key,
    VID serial,
    TDate date,
    BillNo text,
    OtherRef1 text,
    ShippingBillNo text,
    ShippingDate date,
    eBRCNo text default '',
    eBRCDate date
);
create table if not exists BRCTable (
    ID text primary key,
    VID serial,
    SalesID text,
    BRCNo text,
    BRCDate date,
    BankDate date,
    USD numeric,
    BillID text,
    ShippingBillNo text,
    ShippingDate date,
    BRCData text
);
