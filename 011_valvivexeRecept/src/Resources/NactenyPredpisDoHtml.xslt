<?xml version="1.0" encoding="utf-8"?>
<!-- Načtený předpis (Result z NacistPredpis) jako HTML: údaje dokladu v tabulce. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" encoding="utf-8"/>
  <xsl:template match="/">
    <html><body>
      <h1>Elektronický recept</h1>
      <xsl:for-each select="//NacteniPredpisuOdpoved/*[local-name()!='Zprava'] | //NacteniInformaceOZrusenemPredpisuOdpoved/*[local-name()!='Zprava']">
        <h2><xsl:value-of select="local-name()"/></h2>
        <table border="1">
          <xsl:for-each select="descendant-or-self::*[not(*)]">
            <tr><td><xsl:value-of select="local-name()"/></td><td><xsl:value-of select="."/></td></tr>
          </xsl:for-each>
        </table>
      </xsl:for-each>
    </body></html>
  </xsl:template>
</xsl:stylesheet>
