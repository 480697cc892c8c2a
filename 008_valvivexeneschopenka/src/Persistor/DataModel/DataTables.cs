/*
 * Enums that mirror the epn.pg tables. DataTables lists the five tables, and each further enum
 * holds one table's columns, written in lowercase like the schema identifiers.
 */
namespace valvivex.eneschopenka.Persistor
{
    /// <summary>
    /// Tabulky databáze epn.pg (schéma verze 4, sql/epn.pg.sql); názvy enumů jsou názvy tabulek a sloupců.
    /// </summary>
    internal enum DataTables
    {
        /// <summary>
        /// Members take the implicit values 0, 1, 2 and so on in declaration order, so reordering
        /// them changes their numeric values.
        /// </summary>
        manifest,
        neschopenky,
        historie,
        icpe,
        certifikaty
    }

    internal enum DataTableManifest
    {
        property,
        value
    }

    internal enum DataTableNeschopenky
    {
        id,
        pacientjmeno,
        pacientprijmeni,
        pacientrc,
        pacientid,
        typ,
        stavcssz,
        aktivni,
        druhyodeslani,
        vznik,
        opravna,
        prijeticssz,
        vystavilcpn,
        vystavilicpe,
        vystavilporcislo1,
        vystavilporcislo2,
        vystavilporcislo3,
        odesilaicpe,
        userjmeno,
        userid,
        xml,
        correlationid,
        odeslani,
        pollkdy,
        pollinterval,
        chybycssz
    }

    internal enum DataTableHistorie
    {
        uniqueid,
        neschopenka_id,
        kdy,
        popis
    }

    internal enum DataTableIcpe
    {
        icpe,
        pobockacssz,
        noticemail,
        serverid,
        cislovatpnod,
        texttiskdil2b
    }

    internal enum DataTableCertifikaty
    {
        userid,
        issuer,
        serialnumber
    }
}
