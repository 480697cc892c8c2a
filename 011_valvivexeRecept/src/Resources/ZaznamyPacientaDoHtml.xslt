<?xml version="1.0" encoding="utf-8"?>
<!-- Záznamy pacienta (výstup LekovyZaznamTransform) jako HTML tabulka. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" encoding="utf-8"/>
  <xsl:template match="/">
    <html><body>
      <h1>Lékový záznam pacienta</h1>
      <table border="1">
        <tr><xsl:for-each select="//Zaznam[1]/Polozka"><th><xsl:value-of select="@nazev"/></th></xsl:for-each></tr>
        <xsl:for-each select="//Zaznam">
          <tr><xsl:for-each select="Polozka"><td><xsl:value-of select="."/></td></xsl:for-each></tr>
        </xsl:for-each>
      </table>
    </body></html>
  </xsl:template>
</xsl:stylesheet>
